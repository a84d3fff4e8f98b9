using System;
using System.Drawing;
using System.Windows.Forms;
using DealingRest.Controls;
using DealingRest.Utils;
using L2.Business;
using L2.CommonControls;
using L2.GeneralFunctionLibrary;
using L2.GeneralFunctionLibrary.Launcher;

namespace DealingRest.Trades
{
    public partial class TradeHistoryFrm : SnapableForm, IL2DotNetLauncherPlugin, IL2PluginConfig
    {               
        private const  string DATA_ID = "Trade History";
        /// <summary>
        /// Record count sent for export, meaning all rows. Paging uses TRANSACTIONS_RETURNED
        /// instead.
        /// </summary>
        private const int ALL_TRANSACTIONS = -1;
        private const int TRANSACTIONS_RETURNED = 1000;
        private string _windowId;
        private readonly TradeHistoryPresenter _presenter;
        private readonly TradesRequestModel _requestModel;
        private TradesRequestModel _requestModelExport;
        private readonly IL2LocalConfigRepositoryPluginHandle _pluginConfigOptions = new PluginConfigOptions();

        public TradeHistoryFrm()
        {
            InitializeComponent();

            // The presenter is created only when the grid exists. The rest of the form assumes
            // _presenter is non-null.
            if (tradeHistoryGridCtl1 != null)
            {
                tradeHistoryGridCtl1.OnGridUpdated += tradeHistoryGridCtl1_OnGridUpdated;
                tradeHistoryGridCtl1.OnExport += tradeHistoryGridCtl1_OnExport;
                                               
                _presenter = new TradeHistoryPresenter(tradeHistoryGridCtl1);
                tradeHistoryGridCtl1.SetPresenter(_presenter);

                if (sectionControlGrid != null)
                {
                    // Export stays off until a search returns rows.
                    sectionControlGrid.BtnExport.Enabled = false;
                    sectionControlGrid.Grid = tradeHistoryGridCtl1;
                    sectionControlGrid.SetTotalColumnWidths(tradeHistoryGridCtl1.TotalColumnWidths);
                    sectionControlGrid.OnExportHistory += tradeHistorySearchCtl1_OnExportHistory;
                }                
            }

            if (tradeHistorySearchCtl1 != null)
            {
                // The search control, pager and grid all share this one request model, so a page
                // or date change made in one is seen by the others.
                _requestModel = new TradesRequestModel();
                _requestModel.Page = 1;
                tradeHistorySearchCtl1.OnViewHistory += tradeHistorySearchCtl1_OnViewHistory;
                tradeHistorySearchCtl1.UpdateRequestModel(_requestModel);

                pager1.UpdateRequestModel(_requestModel);
                pager1.OnPageChanged += pager1_OnPageChanged;
                // Cleared before InitialisePagination assigns a fresh page-1 state.
                pager1.Pagination = null;
                InitialisePagination();

                if (tradeHistoryGridCtl1 != null)
                {
                    tradeHistoryGridCtl1.UpdateRequestModel(_requestModel);
                }
            }
        }

        private void SendRequestTrades()
        {
            sectionControlGrid.BtnExport.Enabled = false;
            // The login check comes first, so an unauthorised user gets the access message even
            // when no account is selected.
            if (!_presenter.IsloggedIn)
            {                
                PopupPanelHelper.ShowPopupPanel<TradeHistoryFrm, ExceptionFrm>(this, string.Format("{0}\n{1}", "You are not authorised to view the trade history screen.", "Please contact the Fabrikam help desk for further details"),
                                                                                Color.Crimson, new ExceptionFrm());
            }
            else if (_requestModel != null && !string.IsNullOrEmpty(_requestModel.AccountDetails.accountId))
            {
                ImgLoading.Visible = true;
                requestInfoCtl.Visible = false;
                pager1.Enabled = false;

                // The cache is cleared before the new search, so a page change cannot serve rows
                // from the previous account or date range.
                _presenter.ClearCache();
                tradeHistorySearchCtl1.SetButtonState(false);

                tradeHistoryGridCtl1.ClearGrid();
                // Resets the pager to page 1 of 1 with no records until the presenter reports the
                // real totals.
                InitialisePagination();
                // This copies the values, so export reads this search's criteria even after the
                // shared request model changes. It stays null until the first search gets this far.
                _requestModelExport = _requestModel.Copy();
                _presenter.TradesSearch(
                    _requestModel.AccountDetails,
                    _requestModel.StartDate,
                    _requestModel.EndDate,
                    _requestModel.Page,
                    TRANSACTIONS_RETURNED);

            }
            else
            {               
                PopupPanelHelper.ShowPopupPanel<TradeHistoryFrm, ExceptionFrm>(this, "Please select an account", Color.Crimson, new ExceptionFrm());
            }
        }

        /// <summary>
        /// Builds a fresh pagination object each time instead of mutating the old one, and hands
        /// the pager to the grid so the grid can update the totals.
        /// </summary>
        private void InitialisePagination()
        {
            var pagination = new Pagination();
            pagination.Page = 1;
            pagination.PageCount = 1;
            pagination.RecordsPerPage = TRANSACTIONS_RETURNED;
            pagination.TotalRecordCount = 0;
            pager1.Pagination = pagination;
            tradeHistoryGridCtl1.Pager = pager1;
        }

        #region IL2DotNetLauncherPlugin Members

        /// <summary>
        /// Occurs when plugin is closed.
        /// </summary>
        public event EventHandler PluginClosed;

        /// <summary>
        /// Gets data id for plugin data.
        /// </summary>
        /// <value>Data id for plugin data.</value>
        public string DataID
        {
            get { return DATA_ID; }
        }

        /// <summary>
        /// Gets or sets the plugin UniqueID, which gets set by the launcher immediately
        /// after loading the plugin, this allows plugin to be saved in a list of plugins
        /// so that Launcher can restore the plugin in the list on starting up.
        /// </summary>
        /// <value>The unique ID.</value>
        public string UniqueID
        {
            get
            {
                return _windowId;
            }
            set
            {
                _windowId = value;
            }
        }
         
        /// <summary>
        /// Sets PluginParameters
        /// </summary>
        /// <value>The plugin param.</value>
        public PluginParameters PluginParam
        {
            set
            {
            }
        }

        /// <summary>
        /// Gets a value indicating whether the plugin can be repositioned after launch.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [reposition allowed]; otherwise, <c>false</c>.
        /// </value>
        public bool RepositionAllowed
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the plugin location.
        /// </summary>
        /// <value>The location.</value>
        Point IL2DotNetLauncherPlugin.Location
        {
            get { return base.Location; }
        }

        /// <summary>
        /// Gets a value indicating whether to restore plugin location immediately after the plugin is launched.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [restore location after shutdown]; otherwise, <c>false</c>.
        /// </value>
        public bool RestoreLocationAfterShutdown
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether to restore size of plugin immediately after the plugin is launched.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [restore size after shutdown]; otherwise, <c>false</c>.
        /// </value>
        public bool RestoreSizeAfterShutdown
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the configuration options.
        /// </summary>
        /// <value>The configuration options.</value>
        public IL2LocalConfigRepositoryPluginHandle ConfigurationOptions
        {
            get { return _pluginConfigOptions; }
        }

        #endregion

        void tradeHistoryGridCtl1_OnGridUpdated(bool gridEmpty, bool tradeReversed) 
        {
            ImgLoading.Visible = false;
            tradeHistoryGridCtl1.FocusGrid();

            if (tradeHistorySearchCtl1 != null)
            {
                // Export is offered only once a reply has produced rows, so _requestModelExport is
                // set before it can be clicked.
                sectionControlGrid.BtnExport.Enabled = !gridEmpty;                
                tradeHistorySearchCtl1.SetButtonState(true);
                pager1.Enabled = true;

                // A reversed trade changes the history, so the whole search is rerun from the
                // cache clear onward. This also turns the export button, pager and request info off
                // again until that reply arrives.
                if (tradeReversed)
                {
                    SendRequestTrades();
                }
                else if (!gridEmpty)
                {
                    requestInfoCtl.Visible = true;
                    requestInfoCtl.UpdateRequestInfo(_requestModel.AccountDetails.accountId,
                                                     _requestModel.StartDate,
                                                     _requestModel.EndDate);
                }

                sectionControlGrid.SetTotalColumnWidths(tradeHistoryGridCtl1.TotalColumnWidths);
            }
        }

        /// <summary>
        /// Undoes every step of tradeHistorySearchCtl1_OnExportHistory. Keep the two lists in step.
        /// </summary>
        private void tradeHistoryGridCtl1_OnExport()
        {
            ImgLoading.Visible = false;
            tradeHistoryGridCtl1.FocusGrid();            
            tradeHistorySearchCtl1.SetButtonState(true);
            tradeHistorySearchCtl1.Enabled = true;
            pager1.Enabled = true;
            sectionControlGrid.Enabled = true;
        }

        private void pager1_OnPageChanged()
        {            
            ImgLoading.Visible = true;
            tradeHistoryGridCtl1.UnfocusGrid();
            // Page changes go through the cache check rather than a new search, so pages already
            // fetched are not requested again.
            _presenter.TradesCheckCache(_requestModel.AccountDetails,
                _requestModel.StartDate,
                _requestModel.EndDate,
                _requestModel.Page,
                _requestModel.Records,
                pager1.Pagination);
        }

        private void tradeHistorySearchCtl1_OnViewHistory()
        {
            SendRequestTrades();
        }

        void tradeHistorySearchCtl1_OnExportHistory()
        {
            // Everything that could start another request is disabled during export.
            // tradeHistoryGridCtl1_OnExport turns it all back on when the export finishes.
            tradeHistorySearchCtl1.Enabled = false;
            pager1.Enabled = false;
            sectionControlGrid.Enabled = false;
            ImgLoading.Visible = true;
            tradeHistoryGridCtl1.UnfocusGrid();
            tradeHistorySearchCtl1.SetButtonState(false);
            _presenter.OnExcelExport(
                _requestModelExport.AccountDetails,
                _requestModelExport.StartDate,
                _requestModelExport.EndDate,
                _requestModelExport.Page,
                ALL_TRANSACTIONS);

        }

        private void TradeHistoryFrmFormClosing(object sender, FormClosingEventArgs e)
        {
            if (tradeHistoryGridCtl1 != null)
            {
                tradeHistoryGridCtl1.SaveConfiguration();
            }

            // Runs on every close attempt, including ones that are then cancelled below.
            WindowManager.ClearAllForms();

            if (PluginClosed != null)
            {
                // While the launcher is subscribed, the form does not close itself. The close is
                // cancelled and each launcher handler is started asynchronously with BeginInvoke,
                // so the launcher decides when the window goes. Each call is completed with
                // EndInvoke, and a handler's failure is logged.
                e.Cancel = true;
                Delegate[] handlers = PluginClosed.GetInvocationList();
                for (int i = 0; i < handlers.Length; i++)
                {
                    EventHandler handler = (EventHandler)handlers[i];
                    handler.BeginInvoke(sender, e, PluginClosedHelper.EndHandler, handler);
                } 
            }
        }

        private void TradeHistoryGridCtl1Resize(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void TradeHistoryFrmLoad(object sender, EventArgs e)
        {
            // The form is hidden while access is checked, so users without sub-accounts or a
            // permitted role never see it before Close runs.
            Visible = false;

            if (!AccountManager.Instance.HasPhysicalSubAccounts && !UserManager.IsIGUser && !UserManager.IsBetInputUser)
            {
                Close();
                // A closing form starts no search.
                return;
            }
            else
            {
                Visible = true;
            }

            if (tradeHistorySearchCtl1 != null)
            {
                tradeHistorySearchCtl1.RefreshTradeHistory(true);
            }            
        }

        private void tradeHistoryGridCtl1_OnColumnResized()
        {
            sectionControlGrid.SetTotalColumnWidths(tradeHistoryGridCtl1.TotalColumnWidths);
        }
      
    }
}
