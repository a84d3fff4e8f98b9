/*
 * Drives the trade-history screen by requesting ledger-history pages and trade details from
 * asynchronous services and refreshing the view from the models. A search runs TradesSearch, then
 * TradeHistoryCallback, then HandlerRestResponse, which hands the payload to the model.
 * TradeHistoryModelUpdated, subscribed to the model's TradeHistoryUpdated event, either shows the
 * page and caches it by page number or, when an export is pending, passes the rows to the view's
 * export. TradesCheckCache can serve a cached page without any request. Details follow the same
 * route through the detail model to ShowTransactionDetails, and service failures become user
 * messages in ProcessErrors.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using L2.Business.Rest.Utils;
using L2.GeneralFunctionLibrary.Logger;

using DealingRest.Utils;

namespace DealingRest.Trades
{
    using LORROTEC.L2.FrontEnd.DealingRest.Exceptions;
    using LORROTEC.L2.FrontEnd.DealingRest.Factory;
    using LORROTEC.L2.FrontEnd.DealingRest.Requests;
    using LORROTEC.L2.FrontEnd.DealingRest.Responses;
    using LORROTEC.L2.FrontEnd.DealingRest.Services;

    using RestSharp;

    public class TradeHistoryPresenter
    {
        private readonly ITradeHistoryViewV2 _view;

        private readonly TradeHistoryModelV2 _model;

        private readonly TradeHistoryDetailModelV2 _detailModel;

        /// <summary>
        /// The page last shown or exported; replaced by cache hits and by each model update.
        /// </summary>
        private IList<TradeHistoryV2> _history;

        /// <summary>
        /// Keyed by page number only, not by account or date range, so callers must ClearCache when
        /// the search criteria change or stale pages are shown. Read on the UI thread and filled on
        /// the callback thread, so it is a concurrent dictionary.
        /// </summary>
        readonly IDictionary<int, IList<TradeHistoryV2>> _cache = new ConcurrentDictionary<int, IList<TradeHistoryV2>>();

        /// <summary>
        /// Created only by the one-argument constructor. With the three-argument constructor both
        /// services stay null, so searches do nothing and IsloggedIn is false.
        /// </summary>
        private readonly LedgerHistoryServiceV2 _ledgerHistoryService;
        private readonly LedgerHistoryDetailsServiceV2 _ledgerHistoryDetailsService;

        /// <summary>
        /// Set by OnExcelExport so the next history result goes to the export instead of the grid
        /// and cache; HandlerRestResponse, or a failed request, resets it.
        /// </summary>
        private bool _onDownload;

        /// <summary>
        /// Chains to the three-argument constructor first, so both model subscriptions are in place
        /// before the services are created.
        /// </summary>
        public TradeHistoryPresenter(ITradeHistoryViewV2 view)
            : this(view, new TradeHistoryModelV2(), new TradeHistoryDetailModelV2())
        {
            this._ledgerHistoryService = RestfulFactory.GetInstance.CreateService<LedgerHistoryServiceV2>();
            _ledgerHistoryDetailsService = RestfulFactory.GetInstance.CreateService<LedgerHistoryDetailsServiceV2>();
        }

        /// <summary>
        /// Subscribes to both models' update events; nothing here unsubscribes, so the models keep
        /// a reference to this presenter for as long as they live.
        /// </summary>
        public TradeHistoryPresenter(
            ITradeHistoryViewV2 view,
            TradeHistoryModelV2 model,
            TradeHistoryDetailModelV2 detailModel)
        {
            this._view = view;
            this._model = model;
            this._detailModel = detailModel;

            this._detailModel.TradeHistoryDetailUpdated += this.TradeHistoryDetailModelUpdated;
            this._model.TradeHistoryUpdated += this.TradeHistoryModelUpdated;
        }

        /// <summary>
        /// Serves a cached page straight to the view with the caller's pager, or starts a search
        /// when the page is missing. Example: after pages 1 and 2 were fetched, asking for page 1
        /// shows it from the cache with no request, while page 3 calls TradesSearch. The account
        /// and dates serve only the log line and the fallback search.
        /// </summary>
        public void TradesCheckCache(AccountDetails accountDetails, string startDate, string endDate, int pageNumber, int recordsPerPage, Pagination pager)
        {
            if (_cache.ContainsKey(pageNumber))
            {
                IList<TradeHistoryV2> cachedValue;
                // TryGetValue can still fail if ClearCache ran between the two checks, so that
                // case also falls back to a fresh search.
                if (_cache.TryGetValue(pageNumber, out cachedValue))
                {
                    _history = cachedValue;
                    _view.UpdateTradeHistoryView(_history.ToDataTable(false, _view.UpdateFilter), pager, _history);
                    Logger.LogInfo("Requesting Trade history from cache for Account Id: " + accountDetails.accountId + " ---- Page: " + pager.Page + " ---- History contains: " + _history.Count + " items.");
                }
                else
                {
                    TradesSearch(accountDetails, startDate, endDate, pageNumber, recordsPerPage);
                }
            }
            else
            {
                TradesSearch(accountDetails, startDate, endDate, pageNumber, recordsPerPage);
            }
        }

        public void ClearCache()
        {
            if (_cache != null)
            {
                _cache.Clear();
            }
        }

        /// <summary>
        /// Fire-and-forget: the result comes back on TradeHistoryCallback, and no request is made
        /// when the service is null.
        /// </summary>
        public void TradesSearch(AccountDetails accountDetails, string startDate, string endDate, int pageNumber, int recordsPerPage)
        {
            if (_ledgerHistoryService != null)
            {
                _ledgerHistoryService.BeginLedgerHistory(new LedgerHistoryRequest(accountDetails.accountId, startDate, endDate, pageNumber, recordsPerPage), this.TradeHistoryCallback, null);
            }
        }

        public void TradeDetailsSearch(string account, string tradeDate, string clientOrderId)
        {
            if (_ledgerHistoryDetailsService != null)
            {
                // The request constructor receives tradeDate before clientOrderId, the reverse of
                // this method's parameter order.
                _ledgerHistoryDetailsService.BeginLedgerHistoryDetails(new LedgerHistoryDetailsRequest(account, tradeDate, clientOrderId), this.TradeHistoryDetailCallback, null);
            }
        }

        /// <summary>
        /// The exported page is the one given here, not necessarily the page on screen. Because the
        /// flag is a single bool, whichever history result is handled next goes to the export, so
        /// no other search should be started while it is set.
        /// </summary>
        public void OnExcelExport(AccountDetails accountDetails, string startDate, string endDate, int pageNumber, int recordsPerPage)
        {
            _onDownload = true;
            TradesSearch(accountDetails, startDate, endDate, pageNumber, recordsPerPage);
        }

        private void TradeHistoryCallback(IAsyncResult asyncResult)
        {
            try
            {
                // EndLedgerHistory rethrows service failures; a RestfulException carrying
                // GlobalErrorsResponse becomes a user message, anything else is logged and shown
                // as an unknown service error. Either way a pending export is over.
                this.HandlerRestResponse(_ledgerHistoryService.EndLedgerHistory(asyncResult));
            }
            catch (RestfulException<GlobalErrorsResponse> exception)
            {
                // Reset before reporting, so a failed export does not send the next ordinary
                // search result to the export.
                _onDownload = false;
                this.ProcessErrors(exception);
            }
            catch (Exception ex)
            {
                _onDownload = false;
                Logger.LogError("Error returned from Dealing Rest Transaction History : " + ex);
                _view?.ShowErrors(string.Format("{0}\n{1}", "Unknown Service Error.", "Please contact the LORROTEC help desk for further details"));
            }
        }

        /// <summary>
        /// Mirrors TradeHistoryCallback but has no export flag to reset.
        /// </summary>
        private void TradeHistoryDetailCallback(IAsyncResult asyncResult)
        {
            try
            {
                this.HandleRestResponseDetails(_ledgerHistoryDetailsService.EndLedgerHistoryDetails(asyncResult));
            }
            catch (RestfulException<GlobalErrorsResponse> exception)
            {
                this.ProcessErrors(exception);
            }
            catch (Exception ex)
            {
                Logger.LogError("Error returned from Dealing Rest Transaction History Details: " + ex);
                _view?.ShowErrors(string.Format("{0}\n{1}", "Unknown Service Error.", "Please contact the LORROTEC help desk for further details"));
            }
        }

        /// <summary>
        /// Picks a message in two tiers. A non-OK HTTP status maps by code: 401 gives an
        /// authorisation message, 404 and 500 a service error, and any other code the transport
        /// exception's message or an unknown-error text. With status 200 only the first
        /// GlobalErrors entry picks the message, and later entries are ignored.
        /// </summary>
        private void ProcessErrors(RestfulException<GlobalErrorsResponse> exception)
        {
            string errorMessage = null;
            if (exception.RestResponse.StatusCode != System.Net.HttpStatusCode.OK)
            {
                switch (exception.RestResponse.StatusCode)
                {
                    case System.Net.HttpStatusCode.Unauthorized:
                        errorMessage = string.Format("{0}\n{1}", "You are not authorised to view the trade history screen.", "Please contact the LORROTEC help desk for further details");
                        break;
                    case System.Net.HttpStatusCode.NotFound:
                    case System.Net.HttpStatusCode.InternalServerError:
                        errorMessage = string.Format("{0}\n{1}", "Trade history Service Error.", "Please contact the LORROTEC help desk for further details");
                        break;
                    default:
                        if (exception.RestResponse.ErrorException != null && !string.IsNullOrEmpty(exception.RestResponse.ErrorException.Message))
                        {
                            errorMessage = string.Format("{0}\n{1}", exception.RestResponse.ErrorException.Message, "Please contact the LORROTEC help desk for further details");
                        }
                        else
                        {
                            errorMessage = string.Format("{0}\n{1}", "Unknown Service Error.", "Please contact the LORROTEC help desk for further details");
                        }

                        break;
                }

                Logger.LogError("Error returned from Dealing Rest Transaction History : " + errorMessage);
            }
            else
            {
                // Each null check guards the next. A 200 with no ErrorResponse or an empty
                // GlobalErrors list leaves errorMessage null, so nothing is shown or logged.
                if (exception.ErrorResponse != null && exception.ErrorResponse.GlobalErrors != null && exception.ErrorResponse.GlobalErrors.Count > 0)
                {
                    switch (exception.ErrorResponse.GlobalErrors[0])
                    {
                        case "error.service.retrieve.ledgerhistory.generic":
                            errorMessage = string.Format("Transaction History Exception\n{0}", "Please contact your account administrator for assistance");
                            break;
                        case "error.security.unauthorised-access":
                            errorMessage = "Insufficient access permissions for this account.";
                            break;
                        default:
                            errorMessage = string.Format("Unknown Transaction History Exception\n{0}", "Please contact your account administrator for assistance");
                            break;
                    }

                    // Logs the raw error key rather than the user-facing text chosen above.
                    Logger.LogError("Error returned from Dealing Rest Transaction History : " + exception.ErrorResponse.GlobalErrors[0]);
                }
            }

            // Shown only when one of the branches above chose a message.
            if (_view != null && !string.IsNullOrEmpty(errorMessage))
            {
                _view.ShowErrors(errorMessage);
            }
        }

        /// <summary>
        /// Handles the Rest Response
        /// </summary>
        /// <param name="response">
        /// The response.
        /// </param>
        private void HandlerRestResponse(GenericPayloadResponse<LedgerHistoryPayloadV2> response)
        {
            // A response carrying an Error is only logged, and the model, view and cache stay
            // unchanged, so the user sees no message. Success is logged but never tested; only
            // Error and a null payload change the outcome.
            if (response != null)
            {
                Logger.LogInfo("Trade history response Success Status: " + response.Success.ToString(CultureInfo.InvariantCulture));
                var error = response.Error;
                if (error != null)
                {
                    Logger.LogInfo(string.Format("Error Code: {0} ---- Error Message: {1}", error.Code.ToString(CultureInfo.InvariantCulture), error.Message));
                }
                else
                {
                    var payload = response.Payload;
                    if (payload != null)
                    {
                        // Reached only with no error and a non-null payload. The flag is reset
                        // below, after this call, so if the model raises TradeHistoryUpdated
                        // during UpdateModel the handler still sees a pending export.
                        _model.UpdateModel(payload);
                        Logger.LogInfo("Received Trade history Details response for Account Id: " + payload.AccountId);
                    }
                }
            }
            // Cleared whether or not a payload arrived; TradeHistoryCallback clears it when
            // EndLedgerHistory throws.
            _onDownload = false;
        }

        /// <summary>
        /// Handles the rest response Details.
        /// </summary>
        /// <param name="response">
        /// The response.
        /// </param>
        private void HandleRestResponseDetails(GenericPayloadResponse<LedgerHistoryDetailsPayloadV2> response)
        {
            // Same rules as HandlerRestResponse: an Error is only logged, and only a non-null
            // payload reaches the detail model.
            if (response != null)
            {
                Logger.LogInfo("Trade history Details response Success Status: " + response.Success.ToString(CultureInfo.InvariantCulture));
                var error = response.Error;
                if (error != null)
                {
                    Logger.LogInfo(string.Format("Error Code: {0} ---- Error Message: {1}", error.Code.ToString(CultureInfo.InvariantCulture), error.Message));
                }
                else
                {
                    var payload = response.Payload;
                    if (payload != null)
                    {
                        _detailModel.UpdateModel(payload);
                        Logger.LogInfo("Received Trade history Details response for Account Id: " + payload.AccountID + " ---- Order Id: " + payload.OrderId);
                    }
                }
            }
        }

        /// <summary>
        /// Without Paging the rows are kept in _history but neither shown nor exported, only
        /// logged. With Paging and no export pending, the page is cached under Paging.Page, the
        /// view's filter is rebuilt and the grid is refreshed using the model's paging rather than
        /// a caller's pager.
        /// </summary>
        private void TradeHistoryModelUpdated()
        {
            if (_model != null)
            {
                if (_model.TradeHistory != null)
                {
                    _history = _model.TradeHistory;
                    if (_model.Paging != null)
                    {
                        if (_onDownload)
                        {
                            _view.OnExcelExport(_history);
                        }
                        else
                        {
                            // Add on a dictionary throws on a duplicate key, so this check keeps
                            // the first copy of a page and never replaces it.
                            if (!_cache.ContainsKey(_model.Paging.Page))
                            {
                                _cache.Add(_model.Paging.Page, _history);
                            }

                            // CreateFilter is called before ToDataTable, which is given
                            // _view.UpdateFilter.
                            _view.CreateFilter();

                            _view.UpdateTradeHistoryView(_history.ToDataTable(false, _view.UpdateFilter), _model.Paging, _history);
                        }
                    }
                    else
                    {
                        Logger.LogError("No Pagination in payload in Trade history response for Account Id: " + _model.AccountId + " ---- History contains: " + _history.Count + " items.");
                    }
                    Logger.LogDebug("Received Trade history response for Account Id: " + _model.AccountId + " ---- History contains: " + _history.Count + " items.");
                }
            }
        }

        /// <summary>
        /// Details are shown only when the model holds them; a null result leaves the view
        /// untouched.
        /// </summary>
        private void TradeHistoryDetailModelUpdated()
        {
            if (_detailModel != null)
            {
                if (_detailModel.TradeHistoryDetails != null)
                {
                    _view.ShowTransactionDetails(_detailModel.TradeHistoryDetails);
                }
            }
        }

        /// <summary>
        /// False whenever the service was never created, as with the three-argument constructor.
        /// </summary>
        public bool IsloggedIn => _ledgerHistoryService != null && _ledgerHistoryService.IsLoggedIn;
    }
}
