/*
 * Drives both OnResponse overloads of HandlerBase with hand-built RestSharp responses. Each reply
 * reaches either the error callback or the response callback, and the static pending request of
 * Rerequester is cleared in every case. The table covers a 204 reply that still counts as a
 * response, a 404, a transport error on a 200, and a timeout with no status.
 */
using System.Net;
using System.Reflection;
using DealingRest.Trades;
using L2.Business.Rest.Comms;
using L2.Business.Rest.Trades;
using RestSharp;
using Xunit;

namespace DealingRest.Tests
{
    /// <summary>HandlerBase.OnResponse: which event hears a reply, and the pending request dropped.</summary>
    public class HandlerBaseTests
    {
        /// <summary>
        /// Opens up the protected OnResponse. With envelopeForm true the single-type overload is
        /// used, otherwise the two-type one, and both receive the same response and error text.
        /// </summary>
        private sealed class Handler : HandlerBase
        {
            public RestErrorArgs Error;
            public object Reply;

            public void Answer(IRestResponse<GenericResponse<TradeHistoryPayload>> response, bool envelopeForm)
            {
                if (envelopeForm) OnResponse<TradeHistoryPayload>(r => Reply = r, e => Error = e, "History failed", response);
                else OnResponse<GenericResponse<TradeHistoryPayload>, TradeHistoryPayload>(r => Reply = r, e => Error = e, "History failed", response);
            }
        }

        [Theory]
        [InlineData(HttpStatusCode.OK, ResponseStatus.Completed, true, false)]
        [InlineData(HttpStatusCode.NoContent, ResponseStatus.Completed, false, false)]
        [InlineData(HttpStatusCode.NotFound, ResponseStatus.Completed, true, true)]
        [InlineData(HttpStatusCode.OK, ResponseStatus.Error, false, true)]
        [InlineData((HttpStatusCode)0, ResponseStatus.TimedOut, true, true)]
        public void ErrorStatusGoesToTheErrorEventElseToTheResponseEvent(HttpStatusCode status, ResponseStatus transport, bool envelopeForm, bool error)
        {
            // Private static field of Rerequester, read by reflection. A request is registered
            // first so that the null check afterwards shows OnResponse dropped it.
            var pending = typeof(Rerequester<TradeHistoryPayload>).GetField("_request", BindingFlags.NonPublic | BindingFlags.Static);
            Rerequester<TradeHistoryPayload>.AddRequest(new Request<TradeHistoryPayload>(null, null, null));
            var handler = new Handler();
            // Only the HTTP status and the transport status are set; Data stays unset.
            var response = new RestResponse<GenericResponse<TradeHistoryPayload>> { StatusCode = status, ResponseStatus = transport };
            handler.Answer(response, envelopeForm);
            // The pending request is gone after any answer, error or not.
            Assert.Null(pending.GetValue(null));
            // The error carries the text given to OnResponse, and it is null when the response
            // path was taken.
            Assert.Equal(error ? "History failed" : null, handler.Error?.Message);
            // The response callback gets the same response object, not a copy of its data.
            Assert.Same(error ? null : response, handler.Reply);
        }
    }
}
