/*
 * Runs TradeHistoryPresenter and STPAdminPresenter against the server with a View that records
 * every message and counts page updates. Each test logs in first, and a stale CST token makes the
 * server answer 401. The tests check the messages for each kind of service error, that a cached
 * page is shown at once without a request until ClearCache, and that a trade can be reversed only
 * once. The reversal tests change server state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using DealingRest.Trades;
using L2.Business.Rest.Comms;
using L2.Business.Rest.Utils;
using LORROTEC.L2.FrontEnd.DealingRest.Responses;
using RestSharp;
using Xunit;

namespace DealingRest.Tests
{
    /// <summary>The presenters against the stand-in server: their messages and the page cache.</summary>
    public class PresenterTests
    {
        /// <summary>
        /// Suffix added to status-based messages; the message for the global account error has
        /// none.
        /// </summary>
        private const string Help = "\nPlease contact the LORROTEC help desk for further details";

        /// <summary>
        /// One class serves both presenters. Messages go to Said, reversal answers are prefixed
        /// with their success flag, and each page update is counted in Pages.
        /// </summary>
        private sealed class View : ITradeHistoryViewV2, ITradeDetail
        {
            public readonly List<string> Said = new List<string>();
            public Pagination Pagination;
            public int Pages;

            public void UpdateTradeHistoryView(DataTable t, Pagination p, IList<TradeHistoryV2> h) { Pagination = p; Pages++; }
            public void UpdateFilter(string item, string column) { }
            public void CreateFilter() { }
            public void OnExcelExport(IList<TradeHistoryV2> h) { }
            public void ShowErrors(string message) => Said.Add(message);
            public void ShowTransactionDetails(TradeHistoryDetailsV2 d) { }
            public void OnSTPAdminResponse(string message, bool success) => Said.Add(success + " " + message);
        }

        /// <summary>
        /// Formatted with the invariant culture so the request dates do not depend on the machine's
        /// culture settings.
        /// </summary>
        private static string Day(int daysAgo) => DateTime.Today.AddDays(-daysAgo).ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);

        /// <summary>Logs in; a stale session then has a token the server does not know.</summary>
        private static void LogIn(bool stale)
        {
            Support.LogIn();
            // Replacing the CST header value makes the server reject the next request as
            // unauthorised.
            if (stale) RestAPI.Instance.ClientToken = new Parameter("CST", "stale", ParameterType.HttpHeader);
        }

        [Theory]
        [InlineData(true, "ABC01", null, "You are not authorised to view the trade history screen." + Help)] // 401
        [InlineData(false, "ABC01", "00000000", "Trade history Service Error." + Help)] // 404
        [InlineData(false, "XYZ01", null, "Insufficient access permissions for this account.")] // global error
        public void ServiceErrorsAreShownAsMessages(bool stale, string account, string orderId, string message)
        {
            LogIn(stale);
            var view = new View();
            var presenter = new TradeHistoryPresenter(view);
            // A null order number runs the history search, otherwise the detail search.
            if (orderId == null) presenter.TradesSearch(new AccountDetails { accountId = account }, Day(60), Day(0), 1, 10);
            else presenter.TradeDetailsSearch(account, Day(0), orderId);
            Assert.True(Support.PumpUntil(() => view.Said.Count > 0));
            Assert.Equal(new[] { message }, view.Said);
            // An error produces only a message, never a page update.
            Assert.Equal(0, view.Pages);
        }

        [Fact]
        public void CachedPageIsShownWithoutRequestUntilTheCacheIsCleared()
        {
            LogIn(false);
            var view = new View();
            var presenter = new TradeHistoryPresenter(view);
            var account = new AccountDetails { accountId = "ABC01" };
            var pager = new Pagination { Page = 1, PageCount = 4 };
            presenter.TradesCheckCache(account, Day(60), Day(0), 1, 2, pager);
            // The first call has nothing cached, so it sends a request and the page arrives later.
            Assert.Equal(0, view.Pages);
            Assert.True(Support.PumpUntil(() => view.Pages == 1));

            presenter.TradesCheckCache(account, Day(60), Day(0), 1, 2, pager);
            // The same arguments are answered synchronously, and the caller's Pagination object is
            // handed to the view.
            Assert.Equal(2, view.Pages); // at once, from the cache
            Assert.Same(pager, view.Pagination);
            presenter.ClearCache();
            presenter.TradesCheckCache(account, Day(60), Day(0), 1, 2, pager);
            Assert.True(Support.PumpUntil(() => view.Pages == 3));
            // PumpUntil with a 300 ms limit must give up, showing that no second page arrives.
            Assert.False(Support.PumpUntil(() => view.Pages > 3, 300)); // the cached page sent nothing
            Assert.Empty(view.Said);
        }

        [Fact]
        public void TradeIsReversedOnceOnly()
        {
            // 58210008, the first trade of ABC03 in data.json, is reversed by this test alone.
            LogIn(false);
            var view = new View();
            var presenter = new STPAdminPresenter(view);
            presenter.ReverseTrade("ABC03", "58210008", Day(2));
            // The first reversal succeeds and the second is refused, each reported through
            // OnSTPAdminResponse.
            Assert.True(Support.PumpUntil(() => view.Said.Count == 1));
            presenter.ReverseTrade("ABC03", "58210008", Day(2));
            Assert.True(Support.PumpUntil(() => view.Said.Count == 2));
            Assert.Equal(new[] { "True Trade reversed", "False Trade could not be reversed" }, view.Said);

            // A failed answer without error details is no reversal either.
            typeof(STPAdminPresenter).GetMethod("HandlerRestResponseReverseEvent", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(presenter, new object[] { new GenericPayloadResponse<ReverseTradePayload> { Success = false } });
            Assert.Equal("False Trade could not be reversed", view.Said[2]);
        }

        [Theory]
        [InlineData(true, "False You are not authorised to view the trade history screen." + Help)] // 401
        [InlineData(false, "False Trade history Service Error." + Help)] // 404: no such trade
        public void ReversalRefusedByStatusIsShownAsMessage(bool stale, string message)
        {
            LogIn(stale);
            var view = new View();
            // An unknown order number; with a stale session the 401 message comes first, otherwise
            // the 404 one.
            new STPAdminPresenter(view).ReverseTrade("ABC03", "00000000", Day(0));
            Assert.True(Support.PumpUntil(() => view.Said.Count > 0));
            Assert.Equal(new[] { message }, view.Said);
        }
    }
}
