/*
 * Simulates a trade-history REST handler by building canned RestSharp responses in memory instead
 * of making network calls. Each public request method builds the same request object a live call
 * would use, copies its fields into a payload marked successful with status Completed and HTTP OK,
 * and hands the response through a private callback to the inherited OnResponse along with the
 * matching response event and ErrorResponseEvent. Exceptions raised while building are passed to
 * ErrorResponseEvent when it has subscribers. Apart from event subscriptions the class keeps no
 * state, so calls need no particular order.
 */
using L2.Business.Rest.Comms;
using RestSharp;
using L2.Business.Rest.Utils;
using L2.Business.Rest.Trades;
using System.Collections.Generic;
using System.Linq;

namespace DealingRest.Trades
{
    public class MockTradeHistoryHandler : HandlerBase, ITradeHistoryHandler
    {
        public  event ARestResponseDetailsDlg<GenericResponse<TradeHistoryPayload>> RestResponseEvent;
        public  event ARestResponseDetailsDlg<GenericResponse<TradeDetailsPayload>> RestResponseDetailsEvent;
        public event RestErrorResponseDlg ErrorResponseEvent;

        #region protocol methods
        /// <summary>
        /// The request is built so the payload can echo the account and dates it carries; paging
        /// comes from the request builder, not from pageNumber or recordsPerPage.
        /// </summary>
        public void GetTransactionHistoryForAccount(AccountDetails accountDetails, string startDate, string endDate, int pageNumber, int recordsPerPage)
        {
            try
            {
                // A null accountDetails throws here, and the catch below turns that into an error
                // event instead of a response.
                TransactionHistoryListRequest requestClass = BuildTransactionHistoryRequest(accountDetails.accountId, startDate, endDate);

                //Mock request...send mock data back
                RestResponse<GenericResponse<TradeHistoryPayload>> mockResponse = new RestResponse<GenericResponse<TradeHistoryPayload>>();
                mockResponse.ResponseStatus = ResponseStatus.Completed;
                mockResponse.StatusCode = System.Net.HttpStatusCode.OK;
                mockResponse.Data = new GenericResponse<TradeHistoryPayload>();
                mockResponse.Data.success = true;
                mockResponse.Data.payload = new TradeHistoryPayload();
                mockResponse.Data.payload.AccountID = requestClass.accountID;
                mockResponse.Data.payload.Pagination = new pagination();
                // pageCount takes the request's page number, which BuildTransactionHistoryRequest
                // fixes at 1, so every mock history reports one page.
                mockResponse.Data.payload.Pagination.pageCount = requestClass.pageNumber;
                mockResponse.Data.payload.StartDate = requestClass.startDate;
                mockResponse.Data.payload.EndDate = requestClass.endDate;

                // The list always holds five identical fixed records, whatever account or date
                // range was asked for.
                List<txnHistory> txns = new List<txnHistory>();
                txns.Add(new txnHistory("testname", "testaccount", "VOD.L", "10-05-2013", "Vodafone PLC", "100.6", "5000", "BUY", "testname", "testaccount", "VOD.L", "10-05-2013", "Vodafone PLC", "100.6", "5000", "BUY", "A1", "", "", "", "", "", "", "", "", "", "", ""));
                txns.Add(new txnHistory("testname", "testaccount", "VOD.L", "10-05-2013", "Vodafone PLC", "100.6", "5000", "BUY", "testname", "testaccount", "VOD.L", "10-05-2013", "Vodafone PLC", "100.6", "5000", "BUY", "A1", "", "", "", "", "", "", "", "", "", "", ""));
                txns.Add(new txnHistory("testname", "testaccount", "VOD.L", "10-05-2013", "Vodafone PLC", "100.6", "5000", "BUY", "testname", "testaccount", "VOD.L", "10-05-2013", "Vodafone PLC", "100.6", "5000", "BUY", "A1", "", "", "", "", "", "", "", "", "", "", ""));
                txns.Add(new txnHistory("testname", "testaccount", "VOD.L", "10-05-2013", "Vodafone PLC", "100.6", "5000", "BUY", "testname", "testaccount", "VOD.L", "10-05-2013", "Vodafone PLC", "100.6", "5000", "BUY", "A1", "", "", "", "", "", "", "", "", "", "", ""));
                txns.Add(new txnHistory("testname", "testaccount", "VOD.L", "10-05-2013", "Vodafone PLC", "100.6", "5000", "BUY", "testname", "testaccount", "VOD.L", "10-05-2013", "Vodafone PLC", "100.6", "5000", "BUY", "A1", "", "", "", "", "", "", "", "", "", "", ""));
                mockResponse.Data.payload.TxnHistory = txns;

                // Sending the mock through the same callback as a live reply lets subscribers
                // handle it with their normal response code.
                CallbackTradeHistory(mockResponse);
            }
            catch (System.Exception excp)
            {
                // With no subscriber the exception is dropped, and the caller gets neither a
                // response nor an error.
                if (ErrorResponseEvent != null)
                {
                    ErrorResponseEvent(new RestErrorArgs("Trade History error", excp));
                }
            }
        }

        /// <summary>
        /// Returns a details payload holding only the account, order id and trade date from the
        /// request, with no trade lines.
        /// </summary>
        public void GetTransactionHistoryDetails(string account, string clientOrderId, string tradeDate)
        {

            try
            {
                // The built request supplies the account, order id and trade date that are copied
                // into the payload below.
                TransactionHistoryDetailsRequest requestClass = BuildTransactionHistoryDetailsDataBody(account, clientOrderId, tradeDate);

                RestResponse<GenericResponse<TradeDetailsPayload>> mockResponse = new RestResponse<GenericResponse<TradeDetailsPayload>>();
                mockResponse.ResponseStatus = ResponseStatus.Completed;
                mockResponse.StatusCode = System.Net.HttpStatusCode.OK;
                mockResponse.Data = new GenericResponse<TradeDetailsPayload>();
                mockResponse.Data.success = true;
                mockResponse.Data.payload = new TradeDetailsPayload();
                mockResponse.Data.payload.AccountID = requestClass.accountID;
                mockResponse.Data.payload.OrderId = requestClass.orderId;
                mockResponse.Data.payload.TradeDate = requestClass.tradeDate;

                CallbackTradeHistoryDetails(mockResponse);
            }
            catch (System.Exception excp)
            {
                if (ErrorResponseEvent != null)
                {
                    ErrorResponseEvent(new RestErrorArgs("Trade History error", excp));
                }
            }
        }
        #endregion
        /// <summary>
        /// Paging is fixed at page 1 with 100 records per page; the payload reads only the page
        /// number.
        /// </summary>
        private static TransactionHistoryListRequest BuildTransactionHistoryRequest(string account, string startDate, string endDate)
        {
            TransactionHistoryListRequest dataBody = new TransactionHistoryListRequest()
            {
                accountID = account,
                startDate = startDate,
                endDate = endDate,
                pageNumber = 1,
                recordsPerPage = 100,
            };

            return dataBody;
        }

        private static TransactionHistoryDetailsRequest BuildTransactionHistoryDetailsDataBody(string account, string clientOrderId, string tradeDate)
        {
            // After the factory creates the request, tradeDate and orderId are assigned again
            // below so the payload always reads the caller's values.
            TransactionHistoryDetailsRequest dataBody = RequestFactoryBase<TransactionHistoryDetailsRequest>.CreateInstance(account, clientOrderId, tradeDate);

            dataBody.tradeDate = tradeDate;
            dataBody.orderId = clientOrderId;

            return dataBody;
        }

      
       

        private void CallbackTradeHistory(RestResponse<GenericResponse<TradeHistoryPayload>> restResponse)
        {
            // The message is formatted with ResponseStatus.Error, so its text always ends with "==
            // Error"; it goes to OnResponse together with both events.
            OnResponse(RestResponseEvent, ErrorResponseEvent, string.Format("Trade History Response from REST call has a ResponseStatus == {0}", ResponseStatus.Error), restResponse);
        }

        private void CallbackTradeHistoryDetails(RestResponse<GenericResponse<TradeDetailsPayload>> restResponse)
        {
            // Uses the details event as the success target, while errors share ErrorResponseEvent
            // with the history call.
            OnResponse(RestResponseDetailsEvent, ErrorResponseEvent, string.Format("Trade History Details Response from REST call has a ResponseStatus == {0}", ResponseStatus.Error), restResponse);
            
        }

        /// <summary>
        /// For TradeHistory there is no login call - just say we are logged in
        /// </summary>
        public bool IsloggedIn
        {
            get
            {
                // Returns a constant, so callers checking login state always go straight to
                // requests.
                return true;
            }
        }

        
    }
}
