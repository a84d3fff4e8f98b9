/*
 * Sends transaction-history list and detail queries to the REST service and reports the results
 * through events. Each public query logs its arguments and builds a JSON POST request. It
 * registers that request and its callback with Rerequester, then sends a request asynchronously
 * through the shared RestAPI instance. When a response arrives, the matching private callback
 * passes it to the inherited OnResponse, together with the success event for that query type and
 * the shared error event. Exceptions thrown while building or sending are logged and raised on
 * ErrorResponseEvent instead of reaching the caller.
 */
using L2.Business.Rest.Comms;
using L2.Business.Rest.Trades;
using L2.Business.Rest.Utils;
using L2.Business.Rest.Utils.Login;
using System;

namespace DealingRest.Trades
{
    using L2.GeneralFunctionLibrary.Logger;

    using RestSharp;

    public class TradeHistoryHandler : HandlerBase, ITradeHistoryHandler, IRestHandler
    {
        /// <summary>
        /// Taken from the RestAPI singleton, so every handler instance works through the same
        /// object, and IsloggedIn reads that object's LoginState.
        /// </summary>
        private readonly RestAPI _restApi;

        /// <summary>
        /// Passed to OnResponse by CallbackTradeHistory for list results; RestResponseDetailsEvent
        /// below plays the same part for detail results.
        /// </summary>
        public event ARestResponseDetailsDlg<GenericResponse<TradeHistoryPayload>> RestResponseEvent;
        public event ARestResponseDetailsDlg<GenericResponse<TradeDetailsPayload>> RestResponseDetailsEvent;
        /// <summary>
        /// Shared by both queries. It is raised for exceptions caught while either request is built
        /// or sent, and both callbacks hand it to OnResponse.
        /// </summary>
        public event RestErrorResponseDlg ErrorResponseEvent;

        public TradeHistoryHandler()
        {
            this._restApi = RestAPI.Instance;
        }

        /// <summary>
        /// Asynchronous: the method returns once the send is started, and the page of results
        /// arrives later through RestResponseEvent or a failure through ErrorResponseEvent. The
        /// date strings are passed through unparsed.
        /// </summary>
        public void GetTransactionHistoryForAccount(
            AccountDetails accountDetails,
            string startDate,
            string endDate,
            int pageNumber,
            int recordsPerPage)
        {
            try
            {
                Logger.LogInfo(
                    string.Format(
                        "Getting Transaction History for account: {0} ---- Start Date: {1} ---- End Date: {2} ---- Page: {3} ---- RecordsPerPage: {4}",
                        accountDetails.accountId,
                        startDate,
                        endDate,
                        pageNumber,
                        recordsPerPage));

                // The body is attached afterwards with AddBody, whereas the details query hands
                // its body straight to GenerateRequest.
                var request = _restApi.GenerateRequest("ledgerhistory/list", Method.POST, DataFormat.Json, true);

                var ledgerHistoryListRequest = new TransactionHistoryListRequest
                {
                    accountID = accountDetails.accountId,
                    startDate = startDate,
                    endDate = endDate,
                    pageNumber = pageNumber,
                    recordsPerPage = recordsPerPage,
                 
                };

                request.AddBody(ledgerHistoryListRequest);

                // Registered with Rerequester before the send, using the same request object and
                // callback, so the registration exists by the time CallbackTradeHistory can run.
                Rerequester<TradeHistoryPayload>.AddRequest(
                    new Request<TradeHistoryPayload>(this._restApi, request, this.CallbackTradeHistory));

                this._restApi.ASyncGenericSend<GenericResponse<TradeHistoryPayload>>(
                    request,
                    this.CallbackTradeHistory);
            }
            catch (Exception ex)
            {
                Logger.LogError(
                    string.Format(
                        "Error getting Trade History for Account Id: {0} Error details: {1}",
                        accountDetails.accountId,
                        ex.Message));

                // The exception is raised to subscribers rather than rethrown, so the caller never
                // sees it; with no subscribers it is only logged.
                this.ErrorResponseEvent?.Invoke(new RestErrorArgs(ex));
            }
        }

        /// <summary>
        /// Fetches one trade's details by account, client order id and trade date, in that order
        /// for the factory; the result arrives through RestResponseDetailsEvent.
        /// </summary>
        public void GetTransactionHistoryDetails(
            string account,
            string clientOrderId,
            string tradeDate)
        {
            try
            {
                Logger.LogInfo(
                    string.Format(
                        "Getting Transaction History details for Account Id: {0} ---- OrderId : {1} ---- TradeDate: {2}",
                        account,
                        clientOrderId,
                        tradeDate));

                var transactionHistoryDetailsRequest =
                    RequestFactoryBase<TransactionHistoryDetailsRequest>.CreateInstance(
                        account,
                        clientOrderId,
                        tradeDate);

                var request = this._restApi.GenerateRequest(
                    "deal/ledgerhistory/details",
                    Method.POST,
                    DataFormat.Json,
                    transactionHistoryDetailsRequest,
                    true);

                // Rerequester gets the request generated above, while the send below passes a new
                // request generated from the same endpoint and body.
                Rerequester<TradeDetailsPayload>.AddRequest(
                    new Request<TradeDetailsPayload>(this._restApi, request, this.CallbackTradeHistoryDetails));

                this._restApi.ASyncGenericSend<GenericResponse<TradeDetailsPayload>>(
                    _restApi.GenerateRequest(
                        "deal/ledgerhistory/details",
                        Method.POST,
                        DataFormat.Json,
                        transactionHistoryDetailsRequest,
                        true),
                    this.CallbackTradeHistoryDetails);
            }
            catch (Exception ex)
            {
                Logger.LogError(
                    string.Format(
                        "Error getting Trade History details for Account Id: {0} Error details: {1}",
                        account,
                        ex.Message));

                this.ErrorResponseEvent?.Invoke(new RestErrorArgs(ex));
            }
        }

        private void CallbackTradeHistory(
            IRestResponse<GenericResponse<TradeHistoryPayload>> restResponse,
            RestRequestAsyncHandle asyncHandle)
        {
            // Both callbacks ignore the async handle and differ only in the success event they
            // pass; the message text embeds ResponseStatus.Error.
            this.OnResponse(
                this.RestResponseEvent,
                this.ErrorResponseEvent,
                $"Trade History Response from REST call has a ResponseStatus == {ResponseStatus.Error}",
                restResponse);
        }

        private void CallbackTradeHistoryDetails(
            IRestResponse<GenericResponse<TradeDetailsPayload>> restResponse,
            RestRequestAsyncHandle asyncHandle)
        {
            this.OnResponse(
                this.RestResponseDetailsEvent,
                this.ErrorResponseEvent,
                $"Trade History Response from REST call has a ResponseStatus == {ResponseStatus.Error}",
                restResponse);
        }

        /// <summary>
        /// True only when the shared RestAPI reports LoggedIn; every other login state counts as
        /// logged out.
        /// </summary>
        public bool IsloggedIn => this._restApi.LoginState == LoginStates.LoggedIn;
    }
}
