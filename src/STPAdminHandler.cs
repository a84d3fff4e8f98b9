/*
 * Sends a trade-reversal request to the REST service and passes the reply to subscribers through
 * two events. ReverseTrade looks up the REST URL for the current session environment and
 * initialises the shared API object. It then builds a JSON POST body from the account, order id
 * and trade date, registers the request with Rerequester, and sends it asynchronously. The reply
 * arrives on CallbackTradeReverse, which hands it to the base class's OnResponse together with
 * both events. Any exception raised while preparing or sending is logged and raised as
 * ErrorResponseEvent instead of reaching the caller.
 */
using System;
using DealingRest.Trades;
using L2.Business.Rest.Comms;
using L2.Business.Rest.Comms.Common;
using L2.Business.Rest.Session;
using L2.Business.Rest.Trades;
using L2.Business.Rest.Utils;
using L2.GeneralFunctionLibrary.Logger;
using RestSharp;
using Environment = L2.Business.Rest.Session.Environment;

namespace DealingRest
{
  public class STPAdminHandler : HandlerBase, ISTPAdminHandler
  {
    public event ARestResponseDetailsDlg<GenericResponse<TradeReversePayload>> RestResponseReverseEvent;

    public event RestErrorResponseDlg ErrorResponseEvent;

    /// <summary>
    /// Taken from STPAdminRestAPI.Instance in the constructor and re-initialised with the
    /// environment's URL on every ReverseTrade call.
    /// </summary>
    private readonly STPAdminRestAPI _restApi;

    public STPAdminHandler()
    {
      _restApi = STPAdminRestAPI.Instance;
    }

    public void ReverseTrade(string account, string orderId, string tradeDate)
    {
      try
      {
        Environment env = MainSessionView.SessionState.SessionEnvironment;
        // The URL is looked up by the environment's name, so it follows whichever environment the
        // session is in at call time; if the lookup throws, the catch below reports it.
        string restUrl = _restApi.Environments[env.Name].RestUrl;
        _restApi.Initialise(restUrl, null, "vendor=Example Vendor | applicationType=example | platform=L2Dealer | version=7.0.97");

        Logger.LogInfo(String.Format("Sending Trade reverse request: {0}", account));

        var request = _restApi.GenerateRequest("deal/reverseTrade", Method.POST, DataFormat.Json, true);
        request.AddBody(RequestFactoryBase<TradeReverseRequest>.CreateInstance(account, orderId, tradeDate));

        // Registered with Rerequester using the same request object and callback as the send
        // below, and before that send.
        Rerequester<TradeReversePayload>.AddRequest(new Request<TradeReversePayload>(_restApi, request, CallbackTradeReverse));

        _restApi.ASyncGenericSend<GenericResponse<TradeReversePayload>>(request, CallbackTradeReverse);
      }
      catch (Exception e)
      {
        Logger.LogError(String.Format("Error with Trade reverse for account: {0} Order Id: {1} Trade Date: {2} Error : {3}", account, orderId, tradeDate, e.Message));

        // With no subscriber the failure is only logged.
        if (ErrorResponseEvent != null)
        {
          ErrorResponseEvent(new RestErrorArgs(e));
        }
      }
    }

    private void CallbackTradeReverse(IRestResponse<GenericResponse<TradeReversePayload>> restResponse, RestRequestAsyncHandle asyncHandle)
    {
      // The message is built from ResponseStatus.Error before OnResponse runs, so it carries the
      // Error status name whatever the reply's actual status is.
      OnResponse<GenericResponse<TradeReversePayload>, TradeReversePayload>(RestResponseReverseEvent, ErrorResponseEvent,
        String.Format("Trade History Response from REST call has a ResponseStatus == {0}", ResponseStatus.Error), restResponse);
    }
  }
}
