using L2.Business.Rest.Comms;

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
