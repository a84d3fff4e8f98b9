/*
 * Tests the trade history window end to end: each test logs in through Support, opens the form
 * with the cached account cleared, and reaches private controls and event handlers by reflection
 * to search, page, filter, sort, pick columns, export and reverse trades. Results arrive through
 * posted callbacks, so every check waits by pumping window messages until the loading picture
 * hides and the grid holds the expected rows. Modal windows are answered by timers, whose ticks
 * still fire inside the message loop a modal window runs. The layout test backs up the grid's
 * configuration file and puts it back afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DealingRest.Controls;
using DealingRest.Trades;
using L2.Business.Rest.Comms;
using L2.Business.Rest.Utils;
using L2.Business.Rest.Utils.Login;
using L2.CommonControls;
using Xunit;

namespace DealingRest.Tests
{
    /// <summary>
    /// The trade history window as the launcher shows it, against the stand-in server.
    /// </summary>
    public class TradeHistoryFrmTests
    {
        /// <summary>
        /// Private instance members only; the static private fields used below are reached with
        /// their own flags.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Looks the field up by exact name on the runtime type; a renamed field, or a private
        /// field declared in a base class, gives null here and the call throws
        /// NullReferenceException.
        /// </summary>
        internal static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, Private).GetValue(owner);

        /// <summary>
        /// Finds the method by name alone, so an overloaded private method would throw
        /// AmbiguousMatchException; an exception from the handler arrives wrapped in
        /// TargetInvocationException.
        /// </summary>
        internal static void Call(object owner, string name, params object[] args) => owner.GetType().GetMethod(name, Private).Invoke(owner, args);

        /// <summary>Logs the user in and shows the window; waits for the search its load may start.</summary>
        internal static TradeHistoryFrm Open(string user = "dealer1", string password = "password1")
        {
            // The login status is ignored, so a user who fails or lacks access still gets a form;
            // OpensOnlyForUsersWithAccess judges access by whether that form stays shown.
            Support.LogIn(user, password);
            // The account last searched is kept for the next window: start without one.
            typeof(TradesRequestModel).GetField("_accountCache", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // The form decides on access itself while loading, which is why the wait below also
            // ends when it is disposed.
            var form = new TradeHistoryFrm();
            form.Show();
            // The result of the wait is ignored: after 15 seconds the form is returned whether or
            // not its first search has finished.
            Support.PumpUntil(() => form.IsDisposed || !Field<PictureBox>(form, "ImgLoading").Visible);
            return form;
        }

        private static TradeHistoryGridCtl GridCtl(TradeHistoryFrm form) => Field<TradeHistoryGridCtl>(form, "tradeHistoryGridCtl1");

        internal static DataGridView Grid(TradeHistoryFrm form) => Field<DataGridView>(GridCtl(form), "dgvTrades");

        /// <summary>
        /// Convert.ToString turns a null cell value into an empty string, so the list has exactly
        /// one entry per grid row, in display order.
        /// </summary>
        internal static List<string> Column(DataGridView grid, string name) =>
            grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[name].Value)).ToList();

        /// <summary>Picks the account (typed when it is not listed), searches and waits for its rows.</summary>
        internal static DataGridView Search(TradeHistoryFrm form, string account)
        {
            var search = Field<TradeHistorySearchCtl>(form, "tradeHistorySearchCtl1");
            // A new AccountDetails carrying only the id is set, so an account missing from the
            // list can still be searched.
            Field<AccountListCtl>(search, "cboAccounts").SelectedItem = new AccountDetails { accountId = account };
            search.RefreshTradeHistory(false);
            var grid = Grid(form);
            // Checking the first row's account keeps rows left from an earlier search of another
            // account from ending the wait; the assert fails after 15 seconds.
            Assert.True(Support.PumpUntil(() => !Field<PictureBox>(form, "ImgLoading").Visible && grid.Rows.Count > 0
                && Column(grid, "AccountId")[0] == account));
            return grid;
        }

        /// <summary>Clicks the Details cell of the trade's row and returns the window it opens.</summary>
        internal static TradeHistoryDetailFrm OpenDetails(TradeHistoryFrm form, string orderId)
        {
            var grid = Grid(form);
            // Windows already open are remembered so that Except below finds only the one this
            // click opens.
            var before = Application.OpenForms.OfType<TradeHistoryDetailFrm>().ToList();
            // The row index comes from the current page's OrderID column, so the trade must be on
            // the page shown.
            Call(GridCtl(form), "DgvTradesCellClick", grid,
                new DataGridViewCellEventArgs(grid.Columns["Details"].Index, Column(grid, "OrderID").IndexOf(orderId)));
            TradeHistoryDetailFrm details = null;
            // The assignment inside the condition keeps the window that ended the wait.
            Assert.True(Support.PumpUntil(() => (details = Application.OpenForms.OfType<TradeHistoryDetailFrm>().Except(before).FirstOrDefault()) != null));
            return details;
        }

        /// <summary>Clicks Reverse Trade, answers the confirmation and returns the window's answer (null when none).</summary>
        internal static string Reverse(TradeHistoryDetailFrm details, DialogResult answer)
        {
            var response = Field<Label>(details, "lblResponseText");
            // AnswerPanel returns null when no confirmation opens, which fails this Equal as well
            // as a wrong text.
            Assert.Equal("Please Confirm Trade reversal", Support.AnswerPanel<ConfirmFrm>(() => Field<GraphicsButton>(details, "btnReverseTrade").PerformClick(), answer));
            // For Cancel nothing is awaited and null is returned; for OK the label gets up to 15
            // seconds to appear, and null is returned when it never does.
            return answer == DialogResult.OK && Support.PumpUntil(() => response.Visible) ? response.Text : null;
        }

        /// <summary>
        /// Row index -1 marks the header cell; the event is a single left click.
        /// </summary>
        private static void ClickHeader(TradeHistoryFrm form, string column) => Call(GridCtl(form), "DgvTradesColumnHeaderMouseClick", Grid(form),
            new DataGridViewCellMouseEventArgs(Grid(form).Columns[column].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));

        /// <summary>Runs open, which shows a modal window now or later, and answers it: true once answer took a window.</summary>
        private static void Answer(Action open, Func<Form, bool> answer)
        {
            var answered = false;
            using (var timer = new Timer { Interval = 50 })
            {
                // The flag latches true. OpenForms is copied with ToList before answer runs,
                // because answering can close a form and change the collection mid-enumeration;
                // Any stops at the first window answer accepts.
                timer.Tick += (sender, e) => answered = answered || Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList().Any(answer);
                timer.Start();
                // open may block inside ShowDialog; the timer ticks from that modal loop are what
                // answer the window.
                open();
                // Sixty seconds allows for a file dialog and an export that fetches every page.
                Assert.True(Support.PumpUntil(() => answered, 60000));
            }
        }

        private static void ClickLink(PagerButtons pager, string name)
        {
            var link = Field<LinkLabel>(pager, name);
            // OnLinkClicked is called directly and would bypass a disabled link, so the link must
            // be enabled first.
            Assert.True(link.Enabled, name);
            Call(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
        }

        [Fact]
        public void OpensOnlyForUsersWithAccess()
        {
            // Sub-accounts and IG user, bet-input user, neither.
            foreach (var (user, password, opens) in new[] { ("dealer1", "password1", true), ("viewer1", "password2", true), ("guest1", "password3", false) })
            {
                using (var form = Open(user, password))
                {
                    // A user without access ends with the form disposed or hidden.
                    Assert.Equal(opens, !form.IsDisposed && form.Visible);
                }
            }
        }

        [Fact]
        public void SearchShowsTheAccountsTradesAndEnablesExport()
        {
            using (var form = Open())
            {
                var info = Field<RequestInfo>(form, "requestInfoCtl");
                var search = Field<TradeHistorySearchCtl>(form, "tradeHistorySearchCtl1");
                // 0 runs with the default date range; 7 switches to the time-period radio, where
                // item 2 of cboLastDate must mean seven days for the expected dates below to hold.
                foreach (var days in new[] { 0, 7 })
                {
                    if (days > 0)
                    {
                        Field<RadioButton>(search, "radioLast").Checked = true;
                        Field<ComboBox>(search, "cboLastDate").SelectedIndex = 2;
                    }
                    var grid = Search(form, "ABC01");
                    // Between the default dates (the last month) or in the last 7 days, newest first.
                    Assert.Equal("58210001 58210002 58210003 58210004" + (days > 0 ? "" : " 58210005 58210006"),
                        string.Join(" ", Column(grid, "OrderID").Where(id => id.StartsWith("5821"))));
                    Assert.All(Column(grid, "AccountId"), a => Assert.Equal("ABC01", a));
                    Assert.True(info.Visible);
                    // The header shows the default month back to today, or today minus seven days.
                    Assert.Equal(string.Format("Account: ABC01    From: {0:dd-MM-yyyy}    To: {1:dd-MM-yyyy}", days > 0 ? DateTime.Today.AddDays(-days) : DateTime.Today.AddMonths(-1), DateTime.Today),
                        Field<Label>(info, "lblRequestInfo").Text);
                    Assert.True(Field<SectionControlDownload>(form, "sectionControlGrid").BtnExport.Enabled);
                }
            }
        }

        [Fact]
        public void SearchErrorsAreShown()
        {
            using (var form = Open())
            {
                var search = Field<TradeHistorySearchCtl>(form, "tradeHistorySearchCtl1");
                var accounts = Field<AccountListCtl>(search, "cboAccounts");
                // With no account chosen the search is refused before any request is sent.
                accounts.SelectedItem = null;
                Assert.Equal("Please select an account", Support.AnswerPanel<ExceptionFrm>(() => search.RefreshTradeHistory(false)));

                accounts.SelectedItem = new AccountDetails { accountId = "XYZ01" };
                Assert.Equal("Insufficient access permissions for this account.", Support.AnswerPanel<ExceptionFrm>(() => search.RefreshTradeHistory(false)));

                accounts.SelectedItem = new AccountDetails { accountId = "ABC01" };
                Field<DateSelector>(search, "dateStart").Value = DateTime.Today.AddDays(1);
                // A start date of tomorrow is later than the end date of today.
                Assert.Equal("The start date should be earlier than the end start", Support.AnswerPanel<ExceptionFrm>(() => search.RefreshTradeHistory(false)));
                // The pickers don't count while a time period is chosen.
                Field<DateSelector>(search, "dateStart").Value = DateTime.Today.AddDays(1);
                Field<RadioButton>(search, "radioLast").Checked = true;
                // No panel is expected here, so a one-second timeout keeps the null result from
                // costing the full 15 seconds.
                Assert.Null(Support.AnswerPanel<ExceptionFrm>(() => search.RefreshTradeHistory(false), timeoutMs: 1000));
                Assert.True(Support.PumpUntil(() => Grid(form).Rows.Count > 0));

                // A session the server no longer knows: HTTP 401.
                RestAPI.Instance.ClientToken = new RestSharp.Parameter("CST", "ENDED", RestSharp.ParameterType.HttpHeader);
                // The token header is replaced with one the server rejects.
                Assert.StartsWith("You are not authorised", Support.AnswerPanel<ExceptionFrm>(() => search.RefreshTradeHistory(false)));

                // The client-side login state alone also yields the not-authorised message.
                RestAPI.Instance.LoginState = LoginStates.NotLoggedIn;
                Assert.StartsWith("You are not authorised", Support.AnswerPanel<ExceptionFrm>(() => search.RefreshTradeHistory(false)));

                // The user picks an account the session may not switch to: told, and Search is off.
                var combo = (ComboBox)accounts.Controls["cboAccount"];
                combo.SelectedItem = combo.Items.Cast<AccountDetails>().First(a => a.accountId == "ABC03");
                // Setting SelectedItem in code does not raise SelectionChangeCommitted, which
                // WinForms raises only for user changes, so the protected raiser is invoked by
                // reflection.
                var commit = typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance);
                Assert.Equal("You cannot switch to account ABC03.", Support.AnswerPanel<ExceptionFrm>(() => commit.Invoke(combo, new object[] { EventArgs.Empty })));
                Assert.False(Field<GraphicsButton>(search, "btnViewHistory").Enabled);
            }
        }

        [Fact]
        public void PagesAlreadyFetchedComeFromTheCache()
        {
            using (var form = Open())
            {
                var grid = Search(form, "ABC02");
                var pager = Field<PagerButtons>(form, "pager1");
                var label = Field<Label>(pager, "lblPage");
                // With pages of 1000 rows, "Page 1 of 2" requires a total between 1001 and 2000.
                var total = pager.Pagination.TotalRecordCount;
                var first = Column(grid, "OrderID");
                Assert.Equal("Page 1 of 2", label.Text);
                Assert.Equal(1000, first.Count);

                ClickLink(pager, "lnkNext");
                // The second page holds the remainder: a total of 1500 gives 500 rows.
                Assert.True(Support.PumpUntil(() => label.Text == "Page 2 of 2" && grid.Rows.Count == total - 1000));
                var second = Column(grid, "OrderID");
                Assert.Empty(second.Intersect(first));

                // Cached pages are shown at once, before any answer could have been pumped in.
                ClickLink(pager, "lnkPrev");
                // Checked with no pumping at all: only a page already held can be shown this fast.
                Assert.Equal(first, Column(grid, "OrderID"));
                ClickLink(pager, "lnkLast");
                Assert.Equal(second, Column(grid, "OrderID"));
                ClickLink(pager, "lnkFirst");
                Assert.Equal(first, Column(grid, "OrderID"));
                Assert.Equal("Page 1 of 2", label.Text);
            }
        }

        [Fact]
        public void FiltersNarrowTheRows()
        {
            using (var form = Open())
            {
                var grid = Search(form, "ABC01");
                Func<string, string, ToolStripItem> item = (button, text) =>
                    Field<ToolStripDropDownButton>(GridCtl(form), button).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == text);
                // The unfiltered row count, which clearing every filter must restore.
                var rows = grid.Rows.Count;

                item("btnFilterInstrument", "Apple Inc").PerformClick();
                Assert.Equal(new[] { "58210002" }, Column(grid, "OrderID"));
                // Items in one column add up: Apple then Barclays shows both trades.
                item("btnFilterInstrument", "Barclays PLC").PerformClick();
                Assert.Equal(new[] { "58210002", "58210003" }, Column(grid, "OrderID").OrderBy(id => id));
                // Columns are ANDed: Apple's trade of yesterday can't have settled yet.
                item("btnFilterStatus", "Settled").PerformClick();
                Assert.DoesNotContain("58210002", Column(grid, "OrderID"));
                Assert.All(Column(grid, "SettlementStatus"), s => Assert.Equal("Settled", s));
                // Choosing each column's All item again clears the filters.
                item("btnFilterAccount", "ABC01").PerformClick();
                item("btnFilterInstrument", "All").PerformClick();
                item("btnFilterStatus", "All").PerformClick();
                Assert.Equal(rows, grid.Rows.Count);
            }
        }

        [Fact]
        public void ColumnsSortByValue()
        {
            using (var form = Open())
            {
                var grid = Search(form, "ABC02");
                foreach (var name in new[] { "TradeDate", "TotalAmount" })
                {
                    // Dates and amounts are compared as parsed values, not as text, so 09-01
                    // against 10-12 or 9.5 against 10 sort correctly.
                    Func<string, IComparable> value = text => name == "TradeDate"
                        ? (IComparable)DateTime.ParseExact(text, "dd-MM-yyyy", CultureInfo.InvariantCulture)
                        : decimal.Parse(text, CultureInfo.InvariantCulture);
                    // Two clicks per column, so both directions are checked.
                    for (var click = 0; click < 2; click++)
                    {
                        ClickHeader(form, name);
                        var sign = grid.Columns[name].HeaderCell.SortGlyphDirection == SortOrder.Descending ? -1 : 1;
                        var values = Column(grid, name).Select(value).ToList();
                        // The sign flips each comparison of neighbours, so ascending and
                        // descending lists pass the same check.
                        Assert.All(values.Zip(values.Skip(1), (a, b) => sign * a.CompareTo(b)), c => Assert.True(c <= 0));
                        // First and last differ, so a column of equal values cannot pass
                        // vacuously.
                        Assert.NotEqual(values.First(), values.Last());
                    }
                }
            }
        }

        [Fact]
        public void ColumnSelectionHidesAColumn()
        {
            using (var form = Open())
            {
                var grid = Search(form, "ABC01");
                Answer(Field<ToolStripMenuItem>(GridCtl(form), "mnuSelectColumns").PerformClick, window =>
                {
                    if (!(window is ColumnSelectionForm selection))
                        return false;
                    // The chosen column is hidden through the form's own list before OK applies
                    // it.
                    selection._columns.Single(c => c.ColumnId == "Price").Visible = false;
                    Field<GraphicsButton>(selection, "okButton").PerformClick();
                    return true;
                });
                Assert.False(grid.Columns["Price"].Visible);
                Assert.True(grid.Columns["OrderID"].Visible);
            }
        }

        [Fact]
        public void LayoutIsSavedOnCloseAndRestored()
        {
            // The static path of the saved layout is read so the user's file can be kept aside and
            // restored.
            var file = (string)typeof(TradeHistoryGridCtl).GetField("ConfigurationFile", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var saved = File.Exists(file) ? File.ReadAllBytes(file) : null;
            try
            {
                // Deleting it first means the second window can only get the layout this test
                // saves.
                File.Delete(file);
                using (var form = Open())
                {
                    var grid = Search(form, "ABC01");
                    grid.Columns["InstrumentDesc"].Width = 321;
                    ClickHeader(form, "Price");
                    // Closing saves the layout; the using block disposes the form afterwards.
                    form.Close();
                }
                using (var form = Open())
                {
                    var grid = Search(form, "ABC01");
                    Assert.Equal(321, grid.Columns["InstrumentDesc"].Width);
                    // One header click leaves Price ascending, and that order must come back with
                    // the layout.
                    Assert.Equal(SortOrder.Ascending, grid.Columns["Price"].HeaderCell.SortGlyphDirection);
                    var prices = Column(grid, "Price").Select(p => decimal.Parse(p, CultureInfo.InvariantCulture)).ToList();
                    Assert.Equal(prices.OrderBy(p => p), prices);
                }
            }
            finally
            {
                if (saved != null)
                    File.WriteAllBytes(file, saved);
                else
                    File.Delete(file);
            }
        }

        [Fact]
        public void ExportWritesEveryTransactionOfTheSearch()
        {
            // A unique temporary name keeps runs from reading each other's files.
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            try
            {
                using (var form = Open())
                {
                    Search(form, "ABC02");
                    var total = Field<PagerButtons>(form, "pager1").Pagination.TotalRecordCount;
                    var search = Field<TradeHistorySearchCtl>(form, "tradeHistorySearchCtl1");
                    Answer(() =>
                    {
                        Field<SectionControlDownload>(form, "sectionControlGrid").BtnExport.PerformClick();
                        // Checked right after the click, before any pumping: the search control
                        // stays disabled while the export runs.
                        Assert.False(search.Enabled);
                    }, window =>
                    {
                        // Mono's SaveFileDialog: the file name goes in the combo showing the proposed name.
                        var controls = All(window).ToList();
                        // Only the save dialog offers a name with this prefix, so other visible
                        // windows are passed over.
                        var name = controls.OfType<ComboBox>().FirstOrDefault(c => c.Text.StartsWith("TradeHistory_ABC02_"));
                        if (name == null)
                            return false;
                        name.Text = file;
                        controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == "Save").PerformClick();
                        return true;
                    });
                    Assert.True(Support.PumpUntil(() => search.Enabled));
                    // Every trade once, not just the page shown.
                    var lines = File.ReadAllLines(file);
                    Assert.StartsWith("Order ID,", lines[0]);
                    Assert.True(total > 1000);
                    // One header line plus one line per trade of the whole search.
                    Assert.Equal(total + 1, lines.Length);
                    // Distinct order ids equal the total, so no trade is written twice or left
                    // out.
                    Assert.Equal(total, lines.Skip(1).Select(l => l.Split(',')[0]).Distinct().Count());
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Depth-first, each control before its children.
        /// </summary>
        private static IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        [Fact]
        public void ReversalRefreshesTheSearch()
        {
            using (var form = Open())
            {
                // ABC03 holds trade 58210009, which this test reverses.
                var grid = Search(form, "ABC03");
                var before = Column(grid, "OrderID");
                using (var details = OpenDetails(form, "58210009"))
                {
                    Assert.Equal("Trade reversed", Reverse(details, DialogResult.OK));
                    // The reversal starts a new search whose result has one more row.
                    Assert.True(Support.PumpUntil(() => grid.Rows.Count == before.Count + 1));
                    // The added row is the reversal itself, with an order id starting 900.
                    Assert.StartsWith("900", Column(grid, "OrderID").Except(before).Single());
                }
            }
        }
    }
}
