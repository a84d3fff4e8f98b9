using L2.Business.Rest.Comms;
using L2.GeneralFunctionLibrary.Logger;

namespace DealingRest.Trades
{
    /// <summary>
    /// Shared base for trade handlers, supplying the delegate types their response and error events
    /// use.
    /// </summary>
    public class HandlerBase
    {
        #region Delegates

        public delegate void ARestResponseDetailsDlg<T>(RestSharp.IRestResponse<T> response);
        public delegate void RestErrorResponseDlg(RestErrorArgs errorArgs);

        #endregion
        #region Protected methods

        /// <summary>
        /// Drops the request on record for TPayload, then hands the reply to responseEvent, or, when
        /// the transport failed (ResponseStatus.Error, or no status at all) or the HTTP status is not
        /// a success, logs message and hands it to errorEvent. A missing listener drops the reply.
        /// </summary>
        protected void OnResponse<T, TPayload>(ARestResponseDetailsDlg<T> responseEvent, RestErrorResponseDlg errorEvent,
            string message, RestSharp.IRestResponse<T> response)
        {
            Rerequester<TPayload>.DeleteRequest();

            var status = (int)response.StatusCode;
            if (response.ResponseStatus == RestSharp.ResponseStatus.Error || status < 200 || status > 299)
            {
                Logger.LogError(message);
                errorEvent?.Invoke(new RestErrorArgs(message));
            }
            else
            {
                responseEvent?.Invoke(response);
            }
        }

        /// <summary>
        /// OnResponse for the common GenericResponse envelope, with the payload type inferred.
        /// </summary>
        protected void OnResponse<TPayload>(ARestResponseDetailsDlg<GenericResponse<TPayload>> responseEvent, RestErrorResponseDlg errorEvent,
            string message, RestSharp.IRestResponse<GenericResponse<TPayload>> response)
        {
            OnResponse<GenericResponse<TPayload>, TPayload>(responseEvent, errorEvent, message, response);
        }

        #endregion
        #region Private methods

        /// <summary>
        /// Drops any pending rerequest for each trade payload type, so history, details and reverse
        /// requests are all cleared together.
        /// </summary>
        private void ClearRerequester()
        {
            Rerequester<L2.Business.Rest.Trades.TradeHistoryPayload>.DeleteRequest();
            Rerequester<L2.Business.Rest.Trades.TradeDetailsPayload>.DeleteRequest();
            Rerequester<L2.Business.Rest.Trades.TradeReversePayload>.DeleteRequest();
        }

        #endregion
    }
}
