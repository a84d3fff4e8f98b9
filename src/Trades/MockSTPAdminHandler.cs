#region Using Directives

using System;
using L2.Business.Rest.Comms;
using L2.Business.Rest.Trades;
using RestSharp;

#endregion

namespace DealingRest.Trades
{
    /// <summary>
    /// Test handler: ReverseTrade never calls the service and always answers with the same
    /// successful reversal, whatever arguments are passed.
    /// </summary>
    public class MockSTPAdminHandler : HandlerBase, ISTPAdminHandler
    {
        #region Private Data

        private event ARestResponseDetailsDlg<GenericResponse<TradeReversePayload>> _restResponseReverseEvent;
        private event RestErrorResponseDlg _errorResponseEvent;

        #endregion

        public event ARestResponseDetailsDlg<GenericResponse<TradeReversePayload>> RestResponseReverseEvent
        {
            add { _restResponseReverseEvent += value; }
            remove { _restResponseReverseEvent -= value; }
        }
        public event RestErrorResponseDlg ErrorResponseEvent
        {
            add { _errorResponseEvent += value; }
            remove { _errorResponseEvent -= value; }
        }

        /// <summary>
        /// The arguments are only used in the error log text; the returned payload ignores them.
        /// </summary>
        public void ReverseTrade(string account, string orderId, string tradeDate)
        {
            try
            {
                // Builds an OK, Completed response whose payload has empty asset and an empty cash
                // list rather than nulls, so consumers can read them.
                var client = new RestResponse<GenericResponse<TradeReversePayload>>();
                client.StatusCode = System.Net.HttpStatusCode.OK;
                client.Data = new GenericResponse<TradeReversePayload>();
                client.Data.success = true;
                client.Data.payload = new TradeReversePayload();
                client.Data.payload.AccountID = "TEST";
                client.Data.payload.OrderId = "9999";
                client.Data.payload.TradeDate = "11-11-11";
                client.Data.payload.TxnDetails = new L2.Business.Rest.Trades.txnDetails();
                client.Data.payload.TxnDetails.asset = new L2.Business.Rest.Trades.asset();
                client.Data.payload.TxnDetails.cash = new System.Collections.Generic.List<L2.Business.Rest.Trades.cash>();
                client.ResponseStatus = ResponseStatus.Completed;
                
                // Delivery is synchronous, so subscribers run on the caller's thread before
                // ReverseTrade returns.
                CallbackTradeReverse(client);
            }
            catch (Exception ex)
            {
                L2.GeneralFunctionLibrary.Logger.Logger.LogError(string.Format("Error with Trade reverse for account: {0} Order Id: {1} Trade Date: {2} Error : {3}", account, orderId, tradeDate, ex.Message));
                // Errors raised while building or dispatching the response are logged and passed
                // on only if someone subscribed.
                if (null != _errorResponseEvent)
                {
                    _errorResponseEvent(new RestErrorArgs(ex));
                }
            }
        }

        private void CallbackTradeReverse(RestResponse<GenericResponse<TradeReversePayload>> restResponse)
        {
            // The message text is the one logged when the response status is an error; it reads as
            // a trade history message.
            OnResponse<GenericResponse<TradeReversePayload>, TradeReversePayload>(_restResponseReverseEvent, _errorResponseEvent
                      , string.Format("{0}{1}", "Trade History Response from REST call has a ResponseStatus == ", ResponseStatus.Error)
                      , restResponse);
        }
    }
}
