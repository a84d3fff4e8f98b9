/*
 * Answers a trade reversal without any network call. ReverseTrade builds a completed HTTP 200
 * response with a fixed payload and passes it to HandlerBase.OnResponse, which drops the pending
 * TradeReversePayload request and raises RestResponseReverseEvent. Listeners subscribe through the
 * public events, whose accessors keep the handlers in private events.
 */
#region Using Directives

using System;
using L2.Business.Rest.Comms;
using L2.Business.Rest.Trades;
using RestSharp;

#endregion

namespace DealingRest.Trades
{
    public class MockSTPAdminHandler : HandlerBase, ISTPAdminHandler
    {
        #region Private Data

        /// <summary>
        /// These private field-like events back the public ones, because an event with custom add
        /// and remove accessors cannot be read as a delegate, and only these fields can be passed
        /// to OnResponse.
        /// </summary>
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

        public void ReverseTrade(string account, string orderId, string tradeDate)
        {
            try
            {
                // The account, order id and trade date arguments are not used in this response;
                // they appear only in the error log below.
                var response = new RestResponse<GenericResponse<TradeReversePayload>>();
                response.StatusCode = System.Net.HttpStatusCode.OK;
                response.Data = new GenericResponse<TradeReversePayload>();
                response.Data.success = true;
                response.Data.payload = new TradeReversePayload();
                response.Data.payload.AccountID = "TEST";
                response.Data.payload.OrderId = "9999";
                response.Data.payload.TradeDate = "11-11-11";
                response.Data.payload.TxnDetails = new L2.Business.Rest.Trades.txnDetails();
                response.Data.payload.TxnDetails.asset = new L2.Business.Rest.Trades.asset();
                response.Data.payload.TxnDetails.cash = new System.Collections.Generic.List<L2.Business.Rest.Trades.cash>();
                // A status of 200 together with Completed keeps OnResponse on its success path, so
                // the reply goes to RestResponseReverseEvent and not to the error event.
                response.ResponseStatus = ResponseStatus.Completed;
                
                CallbackTradeReverse(response);
            }
            catch (Exception ex)
            {
                L2.GeneralFunctionLibrary.Logger.Logger.LogError(string.Format("Error with Trade reverse for account: {0} Order Id: {1} Trade Date: {2} Error : {3}", account, orderId, tradeDate, ex.Message));
                if (null != _errorResponseEvent)
                {
                    _errorResponseEvent(new RestErrorArgs(ex));
                }
            }
        }

        private void CallbackTradeReverse(RestResponse<GenericResponse<TradeReversePayload>> restResponse)
        {
            // The second type argument picks which Rerequester entry is deleted, and the message
            // is only logged and sent when OnResponse takes its error path.
            OnResponse<GenericResponse<TradeReversePayload>, TradeReversePayload>(_restResponseReverseEvent, _errorResponseEvent
                      , string.Format("Trade History Response from REST call has a ResponseStatus == {0}", ResponseStatus.Error)
                      , restResponse);
        }
    }
}
