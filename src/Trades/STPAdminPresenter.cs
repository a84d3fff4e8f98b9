/*
 * Asks ReverseTradeService to reverse a trade and reports the outcome to an ITradeDetail view as a
 * message and a success flag. ReverseTrade only starts the call. ReverseTradeCallback ends it and
 * turns the response into a message. When EndReverseTrade throws, a RestfulException is mapped by
 * HTTP status, and anything else is logged and given a fixed failure text. Error details go to the
 * log, while the view sees short fixed texts.
 */
#region Using Directives

using System;
using LORROTEC.L2.FrontEnd.DealingRest.Environments;
using LORROTEC.L2.FrontEnd.DealingRest.Exceptions;
using LORROTEC.L2.FrontEnd.DealingRest.Factory;
using LORROTEC.L2.FrontEnd.DealingRest.Requests;
using LORROTEC.L2.FrontEnd.DealingRest.Responses;
using LORROTEC.L2.FrontEnd.DealingRest.Services;
using L2.GeneralFunctionLibrary.Logger;

#endregion

namespace DealingRest.Trades
{
    public class STPAdminPresenter
    {
        private readonly ITradeDetail _view;
        /// <summary>
        /// The service comes from the factory in a field initializer, so it exists before the
        /// constructor body runs.
        /// </summary>
        private readonly ReverseTradeService _reverseTradeService = RestfulFactory.GetInstance.CreateService<ReverseTradeService, StraightThroughProcessingEnvironment>();

        public STPAdminPresenter(ITradeDetail view)
        {
            _view = view;
        }

        /// <summary>
        /// An empty message from ProcessResponse means no error was found; only then is success
        /// taken from the response, otherwise it stays false. A missing or failed response with no
        /// error details is still reported as not reversed.
        /// </summary>
        private void HandlerRestResponseReverseEvent(GenericPayloadResponse<ReverseTradePayload> reverseTradeResponse)
        {
            var message = ProcessResponse(reverseTradeResponse);
            var success = false;
            if (string.IsNullOrEmpty(message))
            {
                // For example, Success true with no Error gives "Trade reversed" and true. Success
                // false with no Error also leaves the message empty, so this branch logs the
                // missing details and the view gets "Trade could not be reversed" with false.
                success = reverseTradeResponse != null && reverseTradeResponse.Success;
                message = success ? "Trade reversed" : CreateTradeReverseErrorMessage("Trade reverse failed without error details");
            }

            _view.OnSTPAdminResponse(message, success);
        }

        #region Public methods

        public void ReverseTrade(string account, string orderId, string tradeDate)
        {
            // Returns at once. The outcome reaches the view only when the service invokes
            // ReverseTradeCallback, and the state object passed is null.
            _reverseTradeService.BeginReverseTrade(new ReverseTradeRequest(null, account, orderId, tradeDate),ReverseTradeCallback, null);
        }

        private void ReverseTradeCallback(IAsyncResult asyncResult)
        {
            try
            {
                // Exceptions thrown while ending the call are sorted by the catches below. The
                // typed RestfulException catch must come before the general one, because C#
                // rejects a catch that an earlier catch makes unreachable.
                HandlerRestResponseReverseEvent(_reverseTradeService.EndReverseTrade(asyncResult));
            }
            catch (RestfulException<GlobalErrorsResponse> exception)
            {
                ProcessErrors(exception);
            }
            catch (Exception exception)
            {
                // Any other failure is logged and reported to the view as not reversed.
                Logger.LogError("Error returned from Rest service for Trade Reversal: " + exception);
                _view?.OnSTPAdminResponse("Trade could not be reversed", false);
            }
        }


        private string ProcessResponse(GenericPayloadResponse<ReverseTradePayload> response)
        {
            var message = string.Empty;
            if (null != response)
            {
                // SuccessStatus yields text only when Success is false and Error is set; with
                // Success false and no Error, both checks return empty.
                message = SuccessStatus(response);
                if (string.IsNullOrEmpty(message))
                {
                    // Runs only when SuccessStatus gave nothing, so a successful response carrying
                    // an error is still caught here.
                    message = ProcessGlobalErrors(response);
                }
            }
            return message;
        }

        private string SuccessStatus(GenericPayloadResponse<ReverseTradePayload> response)
        {
            var message = string.Empty;
            if (null != response && !response.Success)
            {
                message = CheckErrors(response.Error);
            }
            return message;
        }

        private string CheckErrors(LedgerHistoryErrorDetails error)
        {
            var message = string.Empty;
            if (null != error)
            {
                // A null error yields an empty string, which ProcessResponse treats as meaning no
                // error was found.
                message = CreateTradeReverseErrorMessage(string.Format("Trade reverse Exception. Code = {0} = {1}", error.Code, error.Message));
            }
            return message;
        }

        private string ProcessGlobalErrors(GenericPayloadResponse<ReverseTradePayload> response)
        {
            var message = string.Empty;
            if (null != response.Error)
            {
                message = CreateTradeReverseErrorMessage(string.Format("Trade reverse Exception : {0}", response.Error.Message));
            }
            return message;
        }

        private string CreateTradeReverseErrorMessage(string text)
        {
            // Each caller's detail text goes only to the log; the view always receives the same
            // fixed sentence.
            Logger.LogError(text);
            return "Trade could not be reversed";
        }

        #endregion
        #region Private methods

        private void ProcessErrors(RestfulException<GlobalErrorsResponse> exception)
        {
            // The message can be null when the status is OK, and that null is passed to the view
            // unchanged.
            var message = STPAdminPresenter.CreateErrorMessage(exception);
            if (_view != null)
            {
                _view.OnSTPAdminResponse(message, false);
            }
        }

        private static string CreateErrorMessage(RestfulException<GlobalErrorsResponse> exception)
        {
            string message = null;
            // With status 200, nothing is logged and null is returned.
            if (exception.RestResponse.StatusCode != System.Net.HttpStatusCode.OK)
            {
                switch (exception.RestResponse.StatusCode)
                {
                    // For example, a 401 gives the authorisation text, a 404 or 500 gives the
                    // service error text, and any other non-200 status, such as 403, gets the
                    // unknown error text.
                    case System.Net.HttpStatusCode.Unauthorized:
                        message = string.Format("{0}\n{1}", "You are not authorised to view the trade history screen.", "Please contact the LORROTEC help desk for further details");
                        break;
                    case System.Net.HttpStatusCode.NotFound:
                    case System.Net.HttpStatusCode.InternalServerError:
                        message = string.Format("{0}\n{1}", "Trade history Service Error.", "Please contact the LORROTEC help desk for further details");
                        break;
                    default:
                        message = string.Format("{0}\n{1}", "Unknown Service Error.", "Please contact the LORROTEC help desk for further details");
                        break;

                }
                Logger.LogError("Error returned from Rest service for Trade Reversal : " + message);
            }
            return message;
        }

        #endregion

    }
}
