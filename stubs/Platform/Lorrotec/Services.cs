// Stand-in for LORROTEC.L2.FrontEnd.DealingRest.Services (the client library's ledger and trade-correction services).
using System;
using System.Net;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using L2.Business.Rest.Comms;
using L2.Business.Rest.Utils.Login;
using LORROTEC.L2.FrontEnd.DealingRest.Environments;
using LORROTEC.L2.FrontEnd.DealingRest.Exceptions;
using LORROTEC.L2.FrontEnd.DealingRest.Requests;
using LORROTEC.L2.FrontEnd.DealingRest.Responses;
using RestSharp;
using RestSharp.Serialization.Json;

namespace LORROTEC.L2.FrontEnd.DealingRest.Services
{
    /// <summary>
    /// Posts requests to the environment with the session's tokens, asynchronously (Begin/End pairs).
    /// </summary>
    public abstract class RestfulService
    {
        /// <summary>Set by the factory.</summary>
        internal RestfulEnvironment Environment { get; set; }

        /// <summary>
        /// Starts the POST; <paramref name="callback"/> gets the returned result once the answer is in.
        /// </summary>
        protected IAsyncResult BeginPost<TPayload>(string resource, RestfulRequest body, AsyncCallback callback, object state)
        {
            // The session's request carries its CST and X-SECURITY-TOKEN headers.
            var request = RestAPI.Instance.GenerateRequest(resource, Method.POST, DataFormat.Json, true);
            request.AddJsonBody(body.Body);

            var completion = new TaskCompletionSource<IRestResponse<GenericPayloadResponse<TPayload>>>(state);
            new RestClient(Environment.BaseUrl).ExecuteAsync<GenericPayloadResponse<TPayload>>(request, (response, handle) =>
            {
                completion.SetResult(response);
                callback?.Invoke(completion.Task);
            });
            return completion.Task;
        }

        /// <summary>
        /// Waits for the answer of <see cref="BeginPost{TPayload}"/> and returns it.
        /// </summary>
        /// <exception cref="RestfulException{GlobalErrorsResponse}">
        /// Status not OK (no answer at all included), or an OK answer carrying global errors.
        /// </exception>
        protected static GenericPayloadResponse<TPayload> EndPost<TPayload>(IAsyncResult asyncResult)
        {
            var response = ((Task<IRestResponse<GenericPayloadResponse<TPayload>>>)asyncResult).Result;
            GlobalErrorsResponse errors = null;
            try
            {
                errors = new JsonDeserializer().Deserialize<GlobalErrorsResponse>(response);
            }
            catch (SerializationException)
            {
                // No JSON body (e.g. an empty 401 or 404).
            }

            if (response.StatusCode != HttpStatusCode.OK || errors?.GlobalErrors?.Count > 0)
            {
                throw new RestfulException<GlobalErrorsResponse>(response, errors);
            }

            return response.Data;
        }
    }

    /// <summary>Pages an account's ledger history.</summary>
    public class LedgerHistoryServiceV2 : RestfulService
    {
        /// <summary>True when the session is logged in (fully or for trade history).</summary>
        public bool IsLoggedIn
        {
            get
            {
                var state = RestAPI.Instance.LoginState;
                return state == LoginStates.LoggedIn || state == LoginStates.TradeHistoryLoggedIn;
            }
        }

        public IAsyncResult BeginLedgerHistory(LedgerHistoryRequest request, AsyncCallback callback, object state)
        {
            return BeginPost<LedgerHistoryPayloadV2>("ledgerhistory/list", request, callback, state);
        }

        public GenericPayloadResponse<LedgerHistoryPayloadV2> EndLedgerHistory(IAsyncResult asyncResult)
        {
            return EndPost<LedgerHistoryPayloadV2>(asyncResult);
        }
    }

    /// <summary>Fetches one trade's asset and cash legs.</summary>
    public class LedgerHistoryDetailsServiceV2 : RestfulService
    {
        public IAsyncResult BeginLedgerHistoryDetails(LedgerHistoryDetailsRequest request, AsyncCallback callback, object state)
        {
            return BeginPost<LedgerHistoryDetailsPayloadV2>("deal/ledgerhistory/details", request, callback, state);
        }

        public GenericPayloadResponse<LedgerHistoryDetailsPayloadV2> EndLedgerHistoryDetails(IAsyncResult asyncResult)
        {
            return EndPost<LedgerHistoryDetailsPayloadV2>(asyncResult);
        }
    }

    /// <summary>Reverses a trade (straight-through processing).</summary>
    public class ReverseTradeService : RestfulService
    {
        public IAsyncResult BeginReverseTrade(ReverseTradeRequest request, AsyncCallback callback, object state)
        {
            return BeginPost<ReverseTradePayload>("deal/reverseTrade", request, callback, state);
        }

        public GenericPayloadResponse<ReverseTradePayload> EndReverseTrade(IAsyncResult asyncResult)
        {
            return EndPost<ReverseTradePayload>(asyncResult);
        }
    }
}
