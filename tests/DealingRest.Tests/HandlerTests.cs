/*
 * Calls TradeHistoryHandler and STPAdminHandler against the server after Support.LogIn. Each test
 * subscribes to the handler events first and waits on Support.PumpUntil, because replies arrive
 * later. The mock handlers raise their events during the call, so their assertions follow directly
 * without waiting. The reversal test depends on server state that changes, since a trade can be
 * reversed only once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DealingRest.Trades;
using L2.Business.Rest.Comms;
using L2.Business.Rest.Trades;
using L2.Business.Rest.Utils;
using Xunit;

namespace DealingRest.Tests
{
    /// <summary>
    /// The handler API through RestAPI / STPAdminRestAPI to the stand-in server, and the mock
    /// handlers.
    /// </summary>
    public class HandlerTests
    {
        /// <summary>
        /// Dates go to the handlers as dd-MM-yyyy; Day(30) is the date thirty days before today.
        /// </summary>
        private static string Day(int daysAgo) => DateTime.Today.AddDays(-daysAgo).ToString("dd-MM-yyyy");

        [Fact]
        public void TradeHistoryHandlerAnswersPagesDetailsAndErrors()
        {
            Support.LogIn();
            var handler = new TradeHistoryHandler();
            GenericResponse<TradeHistoryPayload> page = null;
            GenericResponse<TradeDetailsPayload> details = null;
            RestErrorArgs error = null;
            // The events are hooked before any request so that no reply can arrive unobserved.
            handler.RestResponseEvent += r => page = r.Data;
            handler.RestResponseDetailsEvent += r => details = r.Data;
            handler.ErrorResponseEvent += e => error = e;

            // Asks for page 2 at 1000 records per page over the last thirty days.
            handler.GetTransactionHistoryForAccount(new AccountDetails { accountId = "ABC02" }, Day(30), Day(0), 2, 1000);
            Assert.True(Support.PumpUntil(() => page != null));
            Assert.Equal(2, page.payload.Pagination.page);
            // Page 2 holding totalRecordCount - 1000 lines holds only when the account has more
            // than 1000 and at most 2000 records in the range.
            Assert.Equal(page.payload.Pagination.totalRecordCount - 1000, page.payload.TxnHistory.Count);
            Assert.All(page.payload.TxnHistory, t => Assert.Equal("ABC02", t.AccountId));

            handler.GetTransactionHistoryDetails("ABC01", "58210002", Day(1));
            Assert.True(Support.PumpUntil(() => details != null));
            // Asset ISIN and scaled size are joined into one string for a single comparison.
            Assert.Equal("US0378331005 40", details.payload.TxnDetails.asset.Isin + " " + details.payload.TxnDetails.asset.ScaledSize);
            Assert.Equal(new[] { "20015", "20020" }, details.payload.TxnDetails.cash.Select(c => c.SummaryCode));
            // No error may have been raised by either successful request.
            Assert.Null(error);

            // An unknown order number answers through ErrorResponseEvent, not through the details
            // event.
            handler.GetTransactionHistoryDetails("ABC01", "00000000", Day(1));
            Assert.True(Support.PumpUntil(() => error != null));
        }

        [Fact]
        public void STPAdminHandlerReversesATradeOnce()
        {
            // 70000002, a generated trade of ABC02, is reversed by this test alone.
            Support.LogIn();
            var handler = new STPAdminHandler();
            var answers = new List<GenericResponse<TradeReversePayload>>();
            RestErrorArgs error = null;
            // The list is locked because the event may be raised on another thread while the test
            // thread reads Count.
            handler.RestResponseReverseEvent += r => { lock (answers) answers.Add(r.Data); };
            handler.ErrorResponseEvent += e => error = e;

            handler.ReverseTrade("ABC02", "70000002", Day(0));
            Assert.True(Support.PumpUntil(() => answers.Count == 1));
            // The second reversal of the same trade still comes back as a reply. It is not raised
            // as an error: its success is false and its error code is 409, as asserted below.
            handler.ReverseTrade("ABC02", "70000002", Day(0));
            Assert.True(Support.PumpUntil(() => answers.Count == 2));
            Assert.True(answers[0].success);
            Assert.Equal("ABC02 70000002", answers[0].payload.AccountID + " " + answers[0].payload.OrderId);
            Assert.False(answers[1].success);
            Assert.Equal(409, answers[1].error.code);

            // An unknown order goes to ErrorResponseEvent and leaves the two earlier answers as
            // the only ones.
            handler.ReverseTrade("ABC02", "00000000", Day(0));
            Assert.True(Support.PumpUntil(() => error != null));
            Assert.Equal(2, answers.Count);
        }

        [Fact]
        public void MockHandlersRaiseTheirFixedResponses()
        {
            var history = new MockTradeHistoryHandler();
            GenericResponse<TradeHistoryPayload> page = null;
            GenericResponse<TradeDetailsPayload> details = null;
            RestErrorArgs error = null;
            history.RestResponseEvent += r => page = r.Data;
            history.RestResponseDetailsEvent += r => details = r.Data;
            history.ErrorResponseEvent += e => error = e;

            // The mock ignores page and page size: it answers with pageCount 1 and five identical
            // lines, echoing the account and dates.
            history.GetTransactionHistoryForAccount(new AccountDetails { accountId = "ABC01" }, "01-01-2020", "31-01-2020", 3, 50);
            Assert.Equal("ABC01 01-01-2020 31-01-2020 1", string.Join(" ", page.payload.AccountID, page.payload.StartDate, page.payload.EndDate, page.payload.Pagination.pageCount));
            Assert.Equal(5, page.payload.TxnHistory.Count);
            Assert.All(page.payload.TxnHistory, t => Assert.Equal("Vodafone PLC 5000 BUY", string.Join(" ", t.InstrumentDesc, t.ScaledSize, t.Direction)));
            history.GetTransactionHistoryDetails("ABC01", "42", "02-01-2020");
            Assert.Equal("ABC01 42 02-01-2020", string.Join(" ", details.payload.AccountID, details.payload.OrderId, details.payload.TradeDate));
            Assert.Null(error);
            // A null account makes the mock raise its fixed error message instead of a page.
            history.GetTransactionHistoryForAccount(null, "01-01-2020", "31-01-2020", 1, 50);
            Assert.Equal("Trade History error", error.Message);

            var stp = new MockSTPAdminHandler();
            GenericResponse<TradeReversePayload> reversal = null;
            stp.RestResponseReverseEvent += r => reversal = r.Data;
            // The arguments do not shape the answer: the mock returns a fixed payload whatever
            // account, order and date it is given.
            stp.ReverseTrade("ABC01", "58210001", "13-12-2026");
            Assert.True(reversal.success);
            Assert.Equal("TEST 9999 11-11-11", string.Join(" ", reversal.payload.AccountID, reversal.payload.OrderId, reversal.payload.TradeDate));
        }
    }
}
