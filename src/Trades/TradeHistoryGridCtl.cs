/*
 * Shows pages of trades that TradeHistoryPresenter sends through ITradeHistoryViewV2, whose calls
 * may arrive off the UI thread; RunOnUiThread moves each one onto it. Filter values gathered by
 * UpdateFilter under a lock are copied when a page arrives and turned into the drop-down menus.
 * The user's picks in _filterSelection become the DataView's RowFilter through BuildFilter.
 * Sorting writes each row's rank into a hidden column that the view sorts by. Widths, order and
 * the sorted column are loaded from an XML file at construction, applied by EnsureColumns and
 * written by SaveConfiguration. Exports build a table on the caller's thread and write it as CSV,
 * and a Details click asks the presenter for the trade's details.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using DealingRest.Controls;
using DealingRest.Filtering;
using DealingRest.Utils;
using L2.GeneralFunctionLibrary;
using L2.GeneralFunctionLibrary.Logger;

namespace DealingRest.Trades
{
    /// <summary>
    /// Trade history grid: shows the presenter's pages, filters them by instrument, account and
    /// settlement status, sorts, picks columns, keeps its layout, exports and opens trade details.
    /// </summary>
    public class TradeHistoryGridCtl : UserControl, ITradeHistoryViewV2
    {
        #region "Fields"

        /// <summary>
        /// Hidden int column holding each row's rank in the current sort. It is skipped when grid
        /// columns and CSV columns are built.
        /// </summary>
        private const string SORT_KEY_COLUMN = "__SortKey";
        /// <summary>
        /// The column that becomes a link column. A single click on it opens the trade, and it is
        /// left out of the CSV.
        /// </summary>
        private const string DETAILS_COLUMN = "Details";
        /// <summary>
        /// The order matters: indexes 0, 1 and 2 are tied to the instrument, account and status
        /// buttons in the constructor and to their captions in RefreshFilterMenu.
        /// </summary>
        private static readonly string[] FilterColumns = { "InstrumentDesc", "AccountId", "SettlementStatus" };
        /// <summary>
        /// Columns sorted with DateComparer after SortValue has turned their text into DateTime.
        /// </summary>
        private static readonly string[] DateColumns = { "TradeDate", "SettlementDate" };
        /// <summary>
        /// Columns sorted with TextNumberComparer; any column not listed here or in DateColumns is
        /// compared as case-insensitive text.
        /// </summary>
        private static readonly string[] NumberColumns = { "Price", "ScaledSize", "TotalConsideration", "TotalCommission", "TotalCharges", "TotalAmount", "convertOnCloseRate", "SettledQuantity" };

        /// <summary>
        /// One layout file per user under local application data, read by LoadConfiguration and
        /// written by SaveConfiguration.
        /// </summary>
        private static readonly string ConfigurationFile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DealingRest", "TradeHistoryGrid.xml");

        /// <summary>
        /// Values gathered by UpdateFilter, possibly on the presenter's thread; guarded by
        /// _filterLock.
        /// </summary>
        private readonly Dictionary<string, SortedSet<string>> _filterValues = new Dictionary<string, SortedSet<string>>();
        /// <summary>
        /// Taken by UpdateFilter, CreateFilter and SnapshotFilterValues, so the UI thread never
        /// reads a set while the presenter's thread is changing it.
        /// </summary>
        private readonly object _filterLock = new object();

        /// <summary>
        /// Values the user picked per column (UI thread only); empty means "All".
        /// </summary>
        private readonly Dictionary<string, HashSet<string>> _filterSelection = new Dictionary<string, HashSet<string>>();
        /// <summary>
        /// Column name to its drop-down button. It is filled once in the constructor and not
        /// changed afterwards.
        /// </summary>
        private readonly Dictionary<string, ToolStripDropDownButton> _filterButtons = new Dictionary<string, ToolStripDropDownButton>();

        /// <summary>
        /// Null until SetPresenter is called, and OpenDetails does nothing while it is null.
        /// </summary>
        private TradeHistoryPresenter _presenter;
        /// <summary>
        /// Only used to name the export file.
        /// </summary>
        private TradesRequestModel _requestModel;
        private IPager _pager;
        /// <summary>
        /// The last table shown. BindTable adds the hidden sort column to this same table.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// Rebuilt by every BindTable; SetFilter changes its RowFilter in place.
        /// </summary>
        private DataView _view;
        /// <summary>
        /// Null means unsorted. The constructor may set it from the saved layout before any table
        /// exists.
        /// </summary>
        private string _sortColumn;
        private bool _sortDescending;
        /// <summary>
        /// The last layout loaded or saved; null when there is no file or it could not be read.
        /// </summary>
        private TradeHistoryGridPersister.GridConfiguration _configuration;

        private DataGridView dgvTrades;
        private ToolStrip tsFilter;
        private ToolStripLabel lblFilter;
        private ToolStripDropDownButton btnFilterInstrument;
        private ToolStripDropDownButton btnFilterAccount;
        private ToolStripDropDownButton btnFilterStatus;
        private ContextMenuStrip cmsGrid;
        private ToolStripMenuItem mnuSelectColumns;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region "Events"

        /// <summary>
        /// gridEmpty counts every row of the table, not just those the filter lets through.
        /// tradeReversed is true only when a detail form reports a reversal.
        /// </summary>
        public delegate void OnGridUpdatedDlg(bool gridEmpty, bool tradeReversed);
        public delegate void OnExportDlg();
        public delegate void OnColumnResizedDlg();

        /// <summary>Raised on the UI thread when a page is shown, an error ends a load or a trade was reversed.</summary>
        public event OnGridUpdatedDlg OnGridUpdated;

        /// <summary>Raised when an export has ended, written or cancelled.</summary>
        public event OnExportDlg OnExport;

        /// <summary>Raised when the total width of the visible columns changes.</summary>
        public event OnColumnResizedDlg OnColumnResized;

        #endregion

        #region "Constructors"

        public TradeHistoryGridCtl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            InitializeComponent();

            // The buttons are registered before the loop, because the loop and RebuildFilterMenu
            // look them up in _filterButtons.
            _filterButtons.Add(FilterColumns[0], btnFilterInstrument);
            _filterButtons.Add(FilterColumns[1], btnFilterAccount);
            _filterButtons.Add(FilterColumns[2], btnFilterStatus);
            foreach (var column in FilterColumns)
            {
                // Compared case-insensitively, so "abc" arriving after "ABC" is dropped as a
                // duplicate and the menu lists one entry.
                _filterValues.Add(column, new SortedSet<string>(StringComparer.CurrentCultureIgnoreCase));
                _filterSelection.Add(column, new HashSet<string>());
                // The column name in Tag is how FilterItemClick finds the column, through the
                // clicked item's OwnerItem.
                _filterButtons[column].Tag = column;
                _filterButtons[column].DropDown.Closing += FilterDropDownClosing;
                // The system renderer draws no check marks under Mono.
                _filterButtons[column].DropDown.RenderMode = ToolStripRenderMode.Professional;
                // An empty list leaves only "All", ticked, and a caption such as "Instrument: All"
                // until the first page arrives.
                RebuildFilterMenu(column, new string[0]);
            }

            // A sort loaded here is applied by the first BindTable; column widths and order wait
            // for EnsureColumns.
            _configuration = LoadConfiguration();
            // Only the first saved sorted column is used.
            var sorted = _configuration?.SortedColumns.FirstOrDefault();
            if (sorted != null)
            {
                _sortColumn = sorted.Name;
                // Any direction other than Descending is treated as ascending.
                _sortDescending = sorted.SortDirection == TradeHistoryGridPersister.SortDirection.Descending;
            }
        }

        #endregion

        #region "Public Members"

        /// <summary>
        /// The pager the grid hands each page's pagination to.
        /// </summary>
        public IPager Pager
        {
            get { return _pager; }
            set { _pager = value; }
        }

        /// <summary>
        /// Sum of the widths of the visible columns.
        /// </summary>
        public int TotalColumnWidths
        {
            // Hidden columns are not counted, and the sum is worked out again on every read.
            get { return dgvTrades.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Sum(c => c.Width); }
        }

        public void SetPresenter(TradeHistoryPresenter presenter)
        {
            _presenter = presenter;
        }

        public void UpdateRequestModel(TradesRequestModel requestModel)
        {
            _requestModel = requestModel;
        }

        /// <summary>
        /// Empties the grid before a new search; the filter choices start again too.
        /// </summary>
        public void ClearGrid()
        {
            // The grid is detached before _table and _view are dropped, so it holds no reference
            // to them.
            dgvTrades.DataSource = null;
            _table = null;
            _view = null;
            foreach (var column in FilterColumns)
            {
                // Only the picks are cleared. The menu keeps its old values, now with "All"
                // ticked, until the next page rebuilds it.
                _filterSelection[column].Clear();
                RefreshFilterMenu(column);
            }
        }

        public void FocusGrid()
        {
            // Undoes UnfocusGrid before giving the grid focus; a disabled control would not take
            // focus.
            dgvTrades.Enabled = true;
            dgvTrades.Focus();
        }

        /// <summary>
        /// Takes the grid out of use while a load or export runs.
        /// </summary>
        public void UnfocusGrid()
        {
            dgvTrades.Enabled = false;
        }

        /// <summary>
        /// Writes column widths, order and the sorted column to the user's layout file.
        /// </summary>
        public void SaveConfiguration()
        {
            // Nothing is written before a page has created columns, so an existing layout file is
            // left as it was.
            if (dgvTrades.Columns.Count == 0)
            {
                return;
            }

            var screen = Screen.FromControl(this).Bounds;
            // Every column is written, hidden or not, with its DisplayIndex as its order.
            // Visibility is not among the values set here.
            var configuration = new TradeHistoryGridPersister.GridConfiguration
            {
                ScreenWidth = screen.Width,
                ScreenHeight = screen.Height,
                Columns = dgvTrades.Columns.Cast<DataGridViewColumn>().Select(c => new TradeHistoryGridPersister.GridColumnConfiguration
                {
                    Name = c.Name, Width = c.Width, Order = c.DisplayIndex, IsOrdered = true
                }).ToArray(),
                SortedColumns = _sortColumn == null ? null : new[]
                {
                    new TradeHistoryGridPersister.SortedColumnConfiguration
                    {
                        // At most one sorted column is saved; none when the grid is unsorted.
                        Name = _sortColumn,
                        SortDirection = _sortDescending ? TradeHistoryGridPersister.SortDirection.Descending : TradeHistoryGridPersister.SortDirection.Ascending
                    }
                }
            };

            try
            {
                // Creates the folder on first save. File.Create then replaces any earlier layout
                // file.
                Directory.CreateDirectory(Path.GetDirectoryName(ConfigurationFile));
                using (var stream = File.Create(ConfigurationFile))
                {
                    new XmlSerializer(typeof(TradeHistoryGridPersister.GridConfiguration)).Serialize(stream, configuration);
                }
                // The in-memory layout changes only after a successful write, so EnsureColumns and
                // the file agree.
                _configuration = configuration;
            }
            catch (Exception ex)
            {
                // A failed save is only logged and the user is not told; the previous
                // _configuration stays in use.
                Logger.LogError("Error saving Trade history grid layout : " + ex);
            }
        }

        #endregion

        #region "ITradeHistoryViewV2"

        public void UpdateTradeHistoryView(DataTable table, Pagination pagination, IList<TradeHistoryV2> history)
        {
            // The filter values are copied here, before another reply can clear them.
            var values = SnapshotFilterValues();
            // BeginInvoke may run ShowTable later, which is why the values are copied first and
            // passed in.
            RunOnUiThread(() => ShowTable(table, pagination, values));
        }

        public void UpdateFilter(string item, string column)
        {
            // Takes the lock because this may run on the presenter's thread while the UI thread
            // copies the sets.
            lock (_filterLock)
            {
                SortedSet<string> values;
                // Null items and any column outside FilterColumns are ignored, so only the three
                // filter columns gather values.
                if (item != null && _filterValues.TryGetValue(column, out values))
                {
                    values.Add(item);
                }
            }
        }

        public void CreateFilter()
        {
            lock (_filterLock)
            {
                // Clears the gathered values only. The user's picks stay, and RebuildFilterMenu
                // adds them back to the menus.
                foreach (var values in _filterValues.Values)
                {
                    values.Clear();
                }
            }
        }

        public void OnExcelExport(IList<TradeHistoryV2> history)
        {
            // Built on the calling thread, as the instrument look-ups may take a while.
            var table = GridHelper.ToDataTable(history ?? new List<TradeHistoryV2>(), false, null);
            // A null history becomes an empty list, so the CSV then holds only the header line.
            RunOnUiThread(() => Export(table));
        }

        public void ShowErrors(string message)
        {
            // An error during a load or an export both end up here, so the grid's state is
            // reported again even though no new page came.
            RunOnUiThread(() =>
            {
                // The error may end an export as well as a search: both loading states are undone.
                OnExport?.Invoke();
                OnGridUpdated?.Invoke(_table == null || _table.Rows.Count == 0, false);
                PopupPanelHelper.ShowPopupPanel<TradeHistoryGridCtl, ExceptionFrm>(this, message, Color.Crimson, new ExceptionFrm());
            });
        }

        public void ShowTransactionDetails(TradeHistoryDetailsV2 details)
        {
            RunOnUiThread(() =>
            {
                // A new form is made for each reply, so several trades can be open at once.
                var detailFrm = new TradeHistoryDetailFrm();
                detailFrm.Initialise(details);
                // A reversal in the form reaches the host through OnGridUpdated with tradeReversed
                // true.
                detailFrm.OnTradeReversed += DetailFrmOnTradeReversed;
                WindowManager.AddForm(detailFrm);
                // Shown modeless and owned by the form that holds this control.
                detailFrm.Show(FindForm());
            });
        }

        #endregion

        #region "Private Methods"

        /// <summary>
        /// Runs action on the UI thread; its failures are logged, as a queued call would lose them.
        /// </summary>
        private void RunOnUiThread(MethodInvoker action)
        {
            // Wraps the action so an exception thrown during a queued BeginInvoke call is logged,
            // not lost.
            MethodInvoker guarded = () =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    Logger.LogError("Error updating Trade history grid : " + ex);
                }
            };

            // Once the control is disposed the call is dropped, since there is no window left to
            // invoke on.
            if (IsDisposed)
            {
                return;
            }

            // BeginInvoke queues the call and returns at once, so the caller does not wait for the
            // UI; on the UI thread the action runs straight away.
            if (InvokeRequired)
            {
                BeginInvoke(guarded);
            }
            else
            {
                guarded();
            }
        }

        private void ShowTable(DataTable table, Pagination pagination, Dictionary<string, string[]> filterValues)
        {
            // A null table is allowed: the grid is left empty, but the menus are still rebuilt and
            // OnGridUpdated reports it as empty.
            _table = table;
            if (_table != null)
            {
                EnsureColumns();
            }

            foreach (var column in FilterColumns)
            {
                // The snapshot always has all three keys, because the constructor creates a set
                // for each filter column.
                RebuildFilterMenu(column, filterValues[column]);
            }

            BindTable();

            if (_pager != null && pagination != null)
            {
                // The pager is only updated when both the pager and the pagination exist.
                _pager.Pagination = pagination;
            }

            OnGridUpdated?.Invoke(_table == null || _table.Rows.Count == 0, false);
        }

        /// <summary>
        /// Creates one column per table column (captions from DataColumn.Caption) when the set of
        /// columns changes, in the saved order and widths. Columns are added in order rather than
        /// moved, as Mono's DisplayIndex setter does not shift the other columns.
        /// </summary>
        private void EnsureColumns()
        {
            // The hidden sort column is left out, because BindTable adds it to the same table
            // after the grid columns are built.
            var names = _table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).Where(n => n != SORT_KEY_COLUMN).ToList();
            // The same set of names keeps the current columns, so widths, order and hidden columns
            // changed by the user this session survive a new page.
            if (names.Count == dgvTrades.Columns.Count && names.All(dgvTrades.Columns.Contains))
            {
                return;
            }

            // Entries without a name are dropped, and when a name appears twice the first entry
            // wins.
            var saved = (_configuration == null ? new TradeHistoryGridPersister.GridColumnConfiguration[0] : _configuration.Columns)
                .Where(c => c.Name != null).GroupBy(c => c.Name).ToDictionary(g => g.Key, g => g.First());
            TradeHistoryGridPersister.GridColumnConfiguration layout;
            // Clearing the columns also resets any columns hidden through Select Columns.
            dgvTrades.Columns.Clear();
            // Saved columns come first, by their saved order. Columns without a saved order sort
            // as int.MaxValue and keep the table's order, since OrderBy is stable. For example,
            // with Price saved at 0 and OrderID at 1, a new column Venue comes after both.
            foreach (var name in names.OrderBy(n => saved.TryGetValue(n, out layout) && layout.IsOrdered ? layout.Order : int.MaxValue))
            {
                var column = name == DETAILS_COLUMN ? new DataGridViewLinkColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                column.Name = column.DataPropertyName = name;
                column.HeaderText = _table.Columns[name].Caption;
                // Programmatic mode stops the grid from sorting by itself;
                // DgvTradesColumnHeaderMouseClick sorts through BindTable instead.
                column.SortMode = DataGridViewColumnSortMode.Programmatic;
                column.ReadOnly = true;
                if (saved.TryGetValue(name, out layout) && layout.Width > 0)
                {
                    // Saved widths of zero or less are ignored, and the rest are raised to the
                    // column's minimum width.
                    column.Width = Math.Max(layout.Width, column.MinimumWidth);
                }

                dgvTrades.Columns.Add(column);

                // Mono's link column needs its grid before these are set.
                var link = column as DataGridViewLinkColumn;
                if (link != null)
                {
                    link.TrackVisitedState = false;
                    link.LinkColor = Color.DeepSkyBlue;
                    link.ActiveLinkColor = Color.White;
                }
            }
        }

        private static TradeHistoryGridPersister.GridConfiguration LoadConfiguration()
        {
            try
            {
                // A missing file gives null without a log entry. A file that cannot be read or
                // deserialised is logged and also gives null.
                if (File.Exists(ConfigurationFile))
                {
                    using (var stream = File.OpenRead(ConfigurationFile))
                    {
                        return (TradeHistoryGridPersister.GridConfiguration)new XmlSerializer(typeof(TradeHistoryGridPersister.GridConfiguration)).Deserialize(stream);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Error reading Trade history grid layout : " + ex);
            }

            return null;
        }

        /// <summary>
        /// Binds a new view of the table with the current sort and filter. The sort order is
        /// written to a hidden key column first, as the comparers can't be given to a DataView.
        /// </summary>
        private void BindTable()
        {
            // The grid is detached before the old view is disposed, so it never reads from a
            // disposed view.
            dgvTrades.DataSource = null;
            _view?.Dispose();
            _view = null;
            if (_table == null)
            {
                return;
            }

            // A saved sort column missing from this table leaves the view unsorted, but
            // _sortColumn is kept for a later table that has it.
            var sorted = _sortColumn != null && _table.Columns.Contains(_sortColumn);
            if (sorted)
            {
                if (!_table.Columns.Contains(SORT_KEY_COLUMN))
                {
                    // The rank column is added once to the presenter's table and reused by later
                    // sorts.
                    _table.Columns.Add(SORT_KEY_COLUMN, typeof(int));
                }

                // Adapts the non-generic comparer so that the LINQ ordering can use it.
                var comparer = Comparer<object>.Create(GetComparer(_sortColumn).Compare);
                var rows = _table.Rows.Cast<DataRow>();
                Func<DataRow, object> cell = r => SortValue(_sortColumn, r[_sortColumn]);
                // OrderBy is stable, so rows with equal values keep the table's order. Each row's
                // index in the result becomes its rank; for three rows the ranks are 0, 1 and 2.
                var ordered = (_sortDescending ? rows.OrderByDescending(cell, comparer) : rows.OrderBy(cell, comparer)).ToList();
                for (var i = 0; i < ordered.Count; i++)
                {
                    // Every row gets a rank, whether the filter shows it or not, so a later filter
                    // change needs no new sort.
                    ordered[i][SORT_KEY_COLUMN] = i;
                }
            }

            // An empty Sort string leaves the rows in table order.
            _view = new DataView(_table) { Sort = sorted ? SORT_KEY_COLUMN : string.Empty, RowFilter = BuildFilter().ToSQL() };
            dgvTrades.DataSource = _view;

            foreach (DataGridViewColumn column in dgvTrades.Columns)
            {
                // Only the sorted column shows an arrow; every other header's arrow is cleared.
                column.HeaderCell.SortGlyphDirection = column.Name != _sortColumn ? SortOrder.None
                    : _sortDescending ? SortOrder.Descending : SortOrder.Ascending;
            }
        }

        /// <summary>
        /// The cell as the comparers can read it: DateComparer parses text in the current culture,
        /// so server dates (dd-MM-yyyy) go as DateTime.
        /// </summary>
        private static object SortValue(string column, object value)
        {
            // Only string cells are parsed. Other values pass through unchanged, except DBNull,
            // which becomes null.
            var text = value as string;
            DateTime date;
            // Both day-first formats are tried with the invariant culture, so the result does not
            // depend on the user's regional settings. Text matching neither format stays a string.
            if (text != null && DateColumns.Contains(column)
                && DateTime.TryParseExact(text, new[] { "dd-MM-yyyy", "dd/MM/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return date;
            }

            return value is DBNull ? null : value;
        }

        private static IComparer GetComparer(string column)
        {
            if (DateColumns.Contains(column))
            {
                return new DateComparer();
            }

            // Every other column, OrderID included, is compared as text ignoring case in the
            // current culture.
            return NumberColumns.Contains(column) ? (IComparer)new TextNumberComparer() : StringComparer.CurrentCultureIgnoreCase;
        }

        /// <summary>
        /// One OR list of the picked values per filtered column, all joined by AND.
        /// </summary>
        private AndConditionList BuildFilter()
        {
            var filter = new AndConditionList();
            // Columns with nothing picked add no condition. For example, picks A1 and A2 under
            // Account and Settled under Status give (AccountId A1 or A2) and SettlementStatus
            // Settled.
            foreach (var column in FilterColumns.Where(c => _filterSelection[c].Count > 0))
            {
                var anyOf = new OrConditionList(column);
                anyOf.Conditions.AddRange(_filterSelection[column].Select(v => (ConditionBase)new ValueCondition(column, v)));
                filter.Conditions.Add(anyOf);
            }

            return filter;
        }

        /// <summary>
        /// Shows only the rows whose column value is one of values; none means all rows.
        /// </summary>
        internal void SetFilter(string column, IEnumerable<string> values)
        {
            // A null list clears the picks. The given values are copied into a new set, so the
            // caller's collection is not kept.
            _filterSelection[column] = new HashSet<string>(values ?? new string[0]);
            RefreshFilterMenu(column);
            // An existing view is re-filtered in place. Without one, the picks take effect at the
            // next BindTable.
            if (_view != null)
            {
                _view.RowFilter = BuildFilter().ToSQL();
            }
        }

        private Dictionary<string, string[]> SnapshotFilterValues()
        {
            lock (_filterLock)
            {
                // The sets are copied to arrays inside the lock, so the UI thread works on stable
                // copies.
                return _filterValues.ToDictionary(p => p.Key, p => p.Value.ToArray());
            }
        }

        private void RebuildFilterMenu(string column, IEnumerable<string> values)
        {
            var button = _filterButtons[column];
            // The old items are cleared along with the handlers attached to them, so clicks are
            // not counted twice.
            button.DropDownItems.Clear();
            // "All" has no Tag; a null Tag is how RefreshFilterMenu and FilterItemClick recognise
            // it.
            button.DropDownItems.Add(new ToolStripMenuItem("All"));
            // Picked values are added even when the new page lacks them, so they can still be
            // unticked. Union compares exactly, so a pick differing from a value only in case is
            // listed twice.
            foreach (var value in values.Union(_filterSelection[column]).OrderBy(v => v, StringComparer.CurrentCultureIgnoreCase))
            {
                button.DropDownItems.Add(new ToolStripMenuItem(value) { Tag = value });
            }

            foreach (ToolStripItem item in button.DropDownItems)
            {
                item.Click += FilterItemClick;
            }

            RefreshFilterMenu(column);
        }

        private void RefreshFilterMenu(string column)
        {
            var button = _filterButtons[column];
            var selection = _filterSelection[column];
            foreach (ToolStripMenuItem item in button.DropDownItems)
            {
                // "All" is ticked only when nothing is picked; any other item is ticked when its
                // value is picked.
                item.Checked = item.Tag == null ? selection.Count == 0 : selection.Contains((string)item.Tag);
            }

            // The caption follows the column's position in FilterColumns; any column not first or
            // second is treated as the status column.
            var caption = column == FilterColumns[0] ? "Instrument" : column == FilterColumns[1] ? "Account" : "Status";
            // For example: no picks gives "Account: All", one pick gives "Account: A1", and three
            // picks give "Account: 3 selected".
            button.Text = selection.Count == 0 ? caption + ": All"
                : selection.Count == 1 ? caption + ": " + selection.First()
                : string.Format("{0}: {1} selected", caption, selection.Count);
        }

        private void FilterItemClick(object sender, EventArgs e)
        {
            var item = (ToolStripMenuItem)sender;
            var column = (string)item.OwnerItem.Tag;
            // A copy is changed so that SetFilter gets a fresh set, not the one it replaces.
            var selection = new HashSet<string>(_filterSelection[column]);
            // "All" clears the picks. Any other item is removed if it was picked and added if it
            // was not, so each click toggles it.
            if (item.Tag == null)
            {
                selection.Clear();
            }
            else if (!selection.Remove((string)item.Tag))
            {
                selection.Add((string)item.Tag);
            }

            SetFilter(column, selection);
        }

        private void FilterDropDownClosing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Stays open while values are ticked, so several can be picked at once.
            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
            {
                // Other reasons, such as a click outside the menu or Escape, still close it.
                e.Cancel = true;
            }
        }

        private void Export(DataTable table)
        {
            try
            {
                using (var dialog = new SaveFileDialog())
                {
                    dialog.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
                    dialog.DefaultExt = "csv";
                    // Without account details the name falls back to TradeHistory.csv. Otherwise
                    // it is TradeHistory_{account}_{start}_{end}.csv, using the request's text as
                    // it stands.
                    dialog.FileName = _requestModel?.AccountDetails == null ? "TradeHistory.csv"
                        : string.Format("TradeHistory_{0}_{1}_{2}.csv", _requestModel.AccountDetails.accountId, _requestModel.StartDate, _requestModel.EndDate);
                    // Cancelling writes nothing but still reaches OnExport below.
                    if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                    {
                        WriteCsv(table, dialog.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Error exporting Trade history : " + ex);
                // Write errors are logged and also shown to the user with the exception's message.
                PopupPanelHelper.ShowPopupPanel<TradeHistoryGridCtl, ExceptionFrm>(this, "Export failed.\n" + ex.Message, Color.Crimson, new ExceptionFrm());
            }

            // Raised after a success, a cancel or a failure, so the host can always leave its
            // export state.
            OnExport?.Invoke();
        }

        /// <summary>
        /// Writes the table's display columns (captions as header, without the Details link) as
        /// CSV.
        /// </summary>
        internal static void WriteCsv(DataTable table, string fileName)
        {
            // Column order follows the table, not the grid's display order or visibility.
            var columns = table.Columns.Cast<DataColumn>().Where(c => c.ColumnName != DETAILS_COLUMN && c.ColumnName != SORT_KEY_COLUMN).ToList();
            Func<object, string> field = v =>
            {
                var text = Convert.ToString(v);
                // A field holding a comma, a quote or a line break is wrapped in quotes, with
                // inner quotes doubled. For example, 1,234 becomes "1,234", and a "b" becomes "a
                // ""b""". Null and DBNull give an empty field.
                return text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? text : "\"" + text.Replace("\"", "\"\"") + "\"";
            };

            var csv = new StringBuilder();
            // The header uses each column's caption, not its name.
            csv.AppendLine(string.Join(",", columns.Select(c => field(c.Caption))));
            foreach (DataRow row in table.Rows)
            {
                csv.AppendLine(string.Join(",", columns.Select(c => field(row[c]))));
            }

            // Encoding.UTF8 writes a byte-order mark, and an existing file is overwritten.
            File.WriteAllText(fileName, csv.ToString(), Encoding.UTF8);
        }

        private void OpenDetails(int rowIndex)
        {
            // DataBoundItem is the DataRowView behind the displayed row, so the sorted and
            // filtered row the user clicked is the one read.
            var row = rowIndex >= 0 && rowIndex < dgvTrades.Rows.Count ? dgvTrades.Rows[rowIndex].DataBoundItem as DataRowView : null;
            // Nothing happens without a presenter or when the table lacks any of the three key
            // columns.
            if (row == null || _presenter == null || !_table.Columns.Contains("AccountId") || !_table.Columns.Contains("TradeDate") || !_table.Columns.Contains("OrderID"))
            {
                return;
            }

            // The arguments go in the order account, trade date, order ID, each as text.
            _presenter.TradeDetailsSearch(Convert.ToString(row["AccountId"]), Convert.ToString(row["TradeDate"]), Convert.ToString(row["OrderID"]));
        }

        #endregion

        #region "Event Handlers"

        private void DetailFrmOnTradeReversed()
        {
            // Reports whether the table is empty as it stands; the trades are not reloaded here.
            OnGridUpdated?.Invoke(_table == null || _table.Rows.Count == 0, true);
        }

        private void DgvTradesCellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks have a row index of -1 and are ignored.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && dgvTrades.Columns[e.ColumnIndex].Name == DETAILS_COLUMN)
            {
                OpenDetails(e.RowIndex);
            }
        }

        private void DgvTradesCellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // The Details cell has already opened the trade on the first click.
            if (e.RowIndex >= 0 && (e.ColumnIndex < 0 || dgvTrades.Columns[e.ColumnIndex].Name != DETAILS_COLUMN))
            {
                OpenDetails(e.RowIndex);
            }
        }

        private void DgvTradesColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.ColumnIndex < 0)
            {
                return;
            }

            var name = dgvTrades.Columns[e.ColumnIndex].Name;
            // Clicking the sorted column flips its direction, and any other column starts
            // ascending. For example: Price ascending, then Price descending, then Venue
            // ascending.
            _sortDescending = name == _sortColumn && !_sortDescending;
            _sortColumn = name;
            // Rebinding ranks the rows again and moves the sort arrow.
            BindTable();
        }

        private void DgvTradesColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            OnColumnResized?.Invoke();
        }

        private void DgvTradesColumnStateChanged(object sender, DataGridViewColumnStateChangedEventArgs e)
        {
            // Only changes to visibility alter the total width, so other state changes are
            // ignored.
            if (e.StateChanged == DataGridViewElementStates.Visible)
            {
                OnColumnResized?.Invoke();
            }
        }

        private void MnuSelectColumnsClick(object sender, EventArgs e)
        {
            // Columns are offered in their display order, not the order they were added in.
            var columns = dgvTrades.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex)
                                   .Select(c => new ColumnDescriptor(c.Name, c.HeaderText, c.Visible)).ToList();
            // Before the first page there are no columns, so the dialog is not shown.
            if (columns.Count == 0)
            {
                return;
            }

            using (var form = new ColumnSelectionForm(columns))
            {
                if (form.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    foreach (var column in form.GetColumns())
                    {
                        // Visibility changes fire ColumnStateChanged, which raises
                        // OnColumnResized.
                        dgvTrades.Columns[column.ColumnId].Visible = column.Visible;
                    }
                }
            }
        }

        #endregion

        #region "Component Designer generated code"

        /// <summary>
        /// Disposes only the designer's components container, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoGenerateColumns is set off below, so EnsureColumns alone creates the grid's columns,
        /// in the saved order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var headerStyle = new System.Windows.Forms.DataGridViewCellStyle();
            var cellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            var alternateStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvTrades = new System.Windows.Forms.DataGridView();
            this.cmsGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuSelectColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.tsFilter = new System.Windows.Forms.ToolStrip();
            this.lblFilter = new System.Windows.Forms.ToolStripLabel();
            this.btnFilterInstrument = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnFilterAccount = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnFilterStatus = new System.Windows.Forms.ToolStripDropDownButton();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrades)).BeginInit();
            this.cmsGrid.SuspendLayout();
            this.tsFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvTrades
            // 
            headerStyle.BackColor = System.Drawing.Color.Black;
            headerStyle.ForeColor = System.Drawing.Color.White;
            headerStyle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            headerStyle.SelectionBackColor = System.Drawing.Color.Black;
            cellStyle.BackColor = System.Drawing.Color.Black;
            cellStyle.ForeColor = System.Drawing.Color.White;
            cellStyle.Font = new System.Drawing.Font("Arial", 8.25F);
            cellStyle.SelectionBackColor = System.Drawing.Color.DimGray;
            cellStyle.SelectionForeColor = System.Drawing.Color.White;
            alternateStyle.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.dgvTrades.AllowUserToAddRows = false;
            this.dgvTrades.AllowUserToDeleteRows = false;
            this.dgvTrades.AllowUserToOrderColumns = true;
            this.dgvTrades.AllowUserToResizeRows = false;
            this.dgvTrades.AlternatingRowsDefaultCellStyle = alternateStyle;
            this.dgvTrades.AutoGenerateColumns = false;
            this.dgvTrades.BackgroundColor = System.Drawing.Color.Black;
            this.dgvTrades.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvTrades.ColumnHeadersDefaultCellStyle = headerStyle;
            this.dgvTrades.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTrades.ContextMenuStrip = this.cmsGrid;
            this.dgvTrades.DefaultCellStyle = cellStyle;
            this.dgvTrades.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTrades.EnableHeadersVisualStyles = false;
            this.dgvTrades.GridColor = System.Drawing.Color.DimGray;
            this.dgvTrades.Name = "dgvTrades";
            this.dgvTrades.ReadOnly = true;
            this.dgvTrades.RowHeadersVisible = false;
            this.dgvTrades.RowTemplate.Height = 18;
            this.dgvTrades.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTrades.TabIndex = 1;
            this.dgvTrades.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvTradesCellClick);
            this.dgvTrades.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvTradesCellDoubleClick);
            this.dgvTrades.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DgvTradesColumnHeaderMouseClick);
            this.dgvTrades.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.DgvTradesColumnWidthChanged);
            this.dgvTrades.ColumnStateChanged += new System.Windows.Forms.DataGridViewColumnStateChangedEventHandler(this.DgvTradesColumnStateChanged);
            // 
            // cmsGrid
            // 
            this.cmsGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuSelectColumns });
            this.cmsGrid.Name = "cmsGrid";
            // 
            // mnuSelectColumns
            // 
            this.mnuSelectColumns.Name = "mnuSelectColumns";
            this.mnuSelectColumns.Text = "Select Columns...";
            this.mnuSelectColumns.Click += new System.EventHandler(this.MnuSelectColumnsClick);
            // 
            // tsFilter
            // 
            this.tsFilter.BackColor = System.Drawing.Color.Black;
            this.tsFilter.ForeColor = System.Drawing.Color.White;
            this.tsFilter.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsFilter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.lblFilter, this.btnFilterInstrument, this.btnFilterAccount, this.btnFilterStatus });
            this.tsFilter.Name = "tsFilter";
            this.tsFilter.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tsFilter.TabIndex = 0;
            // 
            // lblFilter
            // 
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Text = "Filter:";
            // 
            // btnFilterInstrument
            // 
            this.btnFilterInstrument.Name = "btnFilterInstrument";
            // 
            // btnFilterAccount
            // 
            this.btnFilterAccount.Name = "btnFilterAccount";
            // 
            // btnFilterStatus
            // 
            this.btnFilterStatus.Name = "btnFilterStatus";
            // 
            // TradeHistoryGridCtl
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.dgvTrades);
            this.Controls.Add(this.tsFilter);
            this.Name = "TradeHistoryGridCtl";
            this.Size = new System.Drawing.Size(976, 423);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrades)).EndInit();
            this.cmsGrid.ResumeLayout(false);
            this.tsFilter.ResumeLayout(false);
            this.tsFilter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
