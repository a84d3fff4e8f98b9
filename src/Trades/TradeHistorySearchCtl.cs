/*
 * Windows Forms search bar for trade history where the user picks a period and an account, then
 * clicks Search. The period is either a preset number of days or two date pickers. The radio and
 * picker handlers keep _startDate and _endDate in step with whichever mode is active, and most
 * changes reset the shared request model to page one. On a search, RefreshTradeHistory checks the
 * dates and builds the account details, then writes account, dates and record count into the model
 * given through UpdateRequestModel and raises OnViewHistory. Errors appear as crimson popup
 * panels, and ShowErrors may be called from any thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using L2.Business.Rest;
using L2.CommonControls;
using L2.GeneralFunctionLibrary;
using DealingRest.Controls;
using L2.Business.Rest.Utils;
using DealingRest.Utils;

namespace DealingRest.Trades
{
    public class TradeHistorySearchCtl : UserControl
    {
        #region "Fields"

        private GraphicsManager _graphicsManager = GraphicsManager.Instance;
        /// <summary>
        /// _startDate and _endDate hold the range the next search sends, taken from the pickers in
        /// Between Dates mode or from the combo in time-period mode; they are not read back from
        /// the pickers at search time.
        /// </summary>
        private DateTime _startDate;
        private DateTime _endDate;
        /// <summary>
        /// Set only by UpdateRequestModel and null until then; while null, searches still raise
        /// OnViewHistory but write nothing, and page resets do nothing.
        /// </summary>
        private TradesRequestModel _requestModel;

        #endregion




        #region "Public Events"

        /// <summary>
        /// Raised after a search passes its checks; it carries no data, so the search values travel
        /// through the request model instead.
        /// </summary>
        public event OnViewHistoryDlg OnViewHistory;

        #endregion

        #region "Constructors"

        public TradeHistorySearchCtl()
        {
            InitializeComponent();
            InitialiseDateSelectors();
            InitialiseLastDateCombo();
            InitialiseRecordsPerPage();
            InitialiseAccountSelector();
            // Set last so RadioFromCheckedChanged copies the pickers' dates into _startDate and
            // _endDate, replacing any range the combo set while it was being bound.
            radioFrom.Checked = true;

            if (cboAccounts.IsSingleAccount)
            {
                // on single account move btn view history up to line up correctly
                btnViewHistory.Location = new Point(432, 35);
            }
        }

        #endregion

        #region "Private Method"

        private void InitialiseLastDateCombo()
        {
            // initialise selection 
            List<DateRange> lstOfDates = new List<DateRange>(5);
            // List order is the combo's order, so 30 days is the first entry; Days is what
            // GetLastDateRange subtracts from today.
            lstOfDates.Add(new DateRange("30 days", 30));
            lstOfDates.Add(new DateRange("24 hours", 1));
            lstOfDates.Add(new DateRange("7 days", 7));
            lstOfDates.Add(new DateRange("60 days", 60));
            lstOfDates.Add(new DateRange("90 days", 90));

            // DisplayMember shows Text while SelectedItem stays the DateRange object; DropDownList
            // blocks typing, so the choice is always one of these five.
            cboLastDate.DataSource = lstOfDates;
            cboLastDate.DisplayMember = "Text";
            cboLastDate.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        private void InitialiseRecordsPerPage()
        {
            List<int> numOfItems = new List<int>(3);
            numOfItems.Add(50);
            numOfItems.Add(20);
            numOfItems.Add(10);

            cboRecPerPage.DataSource = numOfItems;
        }

        private void InitialiseDateSelectors()
        {
            // The default range runs from one month back to today; ValidateDateSelected calls this
            // again to reset the pickers after an inverted range.
            dateStart.Value = DateTime.Today.AddMonths(-1);
            dateEnd.Value = DateTime.Today;
        }

        private void InitialiseAccountSelector()
        {
            cboAccounts.ShowLabel = true;

            // cache last known account to be preset to last known account
            if (TradesRequestModel.AccountCache != null)
            {
                // The cache holds the account last assigned to any TradesRequestModel, so a new
                // search bar starts on the account last searched.
                cboAccounts.SelectedItem = TradesRequestModel.AccountCache;
            }
        }

        #endregion

        #region "Events"

        private void BtnViewHistoryMouseClick(object sender, MouseEventArgs e)
        {
            RefreshTradeHistory(false);
        }

        /// <summary>
        /// The button passes false; true only silences the missing-account popup, not the date
        /// check.
        /// </summary>
        public void RefreshTradeHistory(bool isLoading)
        {
            if (ValidateDateSelected())
            {
                // A search needs either a selected account or text typed in the account box; with
                // neither it falls through to the popup below.
                if (cboAccounts != null && (!string.IsNullOrEmpty(cboAccounts.SelectedAccount) || !string.IsNullOrEmpty(cboAccounts.SelectedText)))
                {
                    AccountDetails accountDetails;
                    // Typed text wins over the list selection and is upper-cased into a new
                    // AccountDetails with canSwitchTo set, so an account not in the list can still
                    // be searched.
                    if (!string.IsNullOrEmpty(cboAccounts.SelectedText))
                    {
                        // clicked off combo
                        accountDetails = new AccountDetails { accountId = cboAccounts.SelectedText.ToUpper(), canSwitchTo = true };
                    }
                    else
                    {
                        accountDetails = cboAccounts.SelectedItem as AccountDetails;
                    }

                    // A selected item that isn't an AccountDetails ends the search with no event
                    // and no popup.
                    if (accountDetails != null)
                    {
                        if (_requestModel != null)
                        {
                            // reset request back to first page
                            ResetPageNumber();

                            // This setter also stores the account in the static cache that
                            // InitialiseAccountSelector reads.
                            _requestModel.AccountDetails = accountDetails;
                            // Dates are sent as day-month-year strings with dashes, using two
                            // digits each for day and month.
                            _requestModel.StartDate = _startDate.ToString("dd-MM-yyyy");
                            _requestModel.EndDate = _endDate.ToString("dd-MM-yyyy");

                            // get all data Not just a page
                            _requestModel.Records = 1000;
                        }

                        // Raised even when no request model was set.
                        if (OnViewHistory != null)
                        {
                            OnViewHistory();
                        }
                    }
                }
                else if (!isLoading) // no errors on loading
                {
                    // Shown only when no account was chosen and isLoading is false.
                    PopupPanelHelper.ShowPopupPanel<TradeHistorySearchCtl, ExceptionFrm>(this, "Please select an account", Color.Crimson, new ExceptionFrm());
                }
            }
        }

        #region "Radio"

        private void RadioLastCheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires both when a radio is checked and when it is unchecked, so each
            // handler acts only when its own radio becomes checked.
            if (radioLast.Checked)
            {
                // Time-period mode hides both pickers and their labels, shows the combo, and takes
                // the range from the combo's current choice at once.
                txtOrderID.Enabled = lblStartDate.Visible = lblTo.Visible = dateEnd.Visible = dateStart.Visible = false;
                cboLastDate.Visible = true;
                GetLastDateRange();
            }
        }

        private void RadioFromCheckedChanged(object sender, EventArgs e)
        {
            if (radioFrom.Checked)
            {
                cboLastDate.Visible = txtOrderID.Enabled = false;
                lblTo.Visible = lblStartDate.Visible = dateEnd.Visible = dateStart.Visible = true;

                // Re-reads the pickers so that a range left over from time-period mode isn't
                // searched.
                _startDate = dateStart.Value;
                _endDate = dateEnd.Value;
            }
        }

        private void RadioOrderIdCheckedChanged(object sender, EventArgs e)
        {
            if (radioOrderId.Checked)
            {
                // Order-ID mode disables the date inputs and enables the order text box; it leaves
                // _startDate and _endDate as they were.
                dateEnd.Enabled = dateStart.Enabled = cboLastDate.Enabled = false;
                txtOrderID.Enabled = true;
                ResetPageNumber();
            }
        }

        #endregion

        private void CboLastDateSelectedIndexChanged(object sender, EventArgs e)
        {
            GetLastDateRange();
        }

        /// <summary>
        /// Sets start to today minus Days and end to today, both at midnight; e.g. "7 days" gives a
        /// start seven days before today. With no DateRange selected, the old start stays but the
        /// end still moves to today.
        /// </summary>
        private void GetLastDateRange()
        {
            if (cboLastDate.SelectedItem != null)
            {
                var dateRange = cboLastDate.SelectedItem as DateRange;
                if (dateRange != null)
                {
                    _startDate = DateTime.Today.AddDays(dateRange.Days * -1);
                }
            }
            _endDate = DateTime.Today;
            ResetPageNumber();
        }

        private void DateStartValueChanged(object sender, EventArgs e)
        {
            _startDate = dateStart.Value;
            ResetPageNumber();
        }

        private void DateEndValueChanged(object sender, EventArgs e)
        {
            _endDate = dateEnd.Value;
            ResetPageNumber();
        }

        private bool ValidateDateSelected()
        {
            bool result = true;
            // Before the handle exists no check is made and the dates count as valid. The dates
            // checked are the ones the search sends: the pickers' or the chosen period's.
            if ((this.IsHandleCreated) && (dateStart != null) && (dateEnd != null))
            {
                // Only an end strictly earlier than the start fails; equal values pass, so a
                // one-day range is allowed.
                if (_endDate.Ticks < _startDate.Ticks)
                {
                    result = false;
                    PopupPanelHelper.ShowPopupPanel<TradeHistorySearchCtl, ExceptionFrm>(this, "The start date should be earlier than the end start", Color.Crimson, new ExceptionFrm());
                    // The pickers go back to the one-month default, and the search stops because
                    // result stays false.
                    InitialiseDateSelectors();  // reset
                }
            }
            return result;
        }

        /// <summary>
        /// Called after changes to account, dates or mode, so the next search starts at page one.
        /// </summary>
        private void ResetPageNumber()
        {
            if (_requestModel != null)
            {
                // reset to first page
                _requestModel.Page = 1;
            }
        }

        public void ShowErrors(string message)
        {
            // InvokeRequired is true off the UI thread; BeginInvoke then queues the popup on the
            // UI thread and returns without waiting.
            if (InvokeRequired)
            {
                MethodInvoker invoker = new MethodInvoker(delegate { ShowErrorPanel(message); });
                BeginInvoke(invoker);
            }
            else
            {
                ShowErrorPanel(message);
            }
        }

        private void ShowErrorPanel(string message)
        {
            PopupPanelHelper.ShowPopupPanel<TradeHistorySearchCtl, ExceptionFrm>(this, message, Color.Crimson, new ExceptionFrm());
        }

        public void SetButtonState(bool status)
        {
            btnViewHistory.Enabled = status;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            // The background is rendered only for a non-empty client area, using black and a dark
            // grey through the shared GraphicsManager.
            if ((ClientRectangle.Width > 0) && (ClientRectangle.Height > 0))
            {
                this._graphicsManager.RenderBackground(e.Graphics, ClientRectangle, Color.Black, Color.FromArgb(61, 61, 61), 0, true);
                base.OnPaint(e);
            }
        }

        private void TradeHistorySearchCtlPaint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            GraphicsManager gm = GraphicsManager.Instance;
            using (System.Drawing.Pen silverPen = gm.CreatePen(Color.Silver, 2))
            {
                // vertical group line
                int x = 400;
                int top = 10;
                // Draws a 2-pixel silver vertical line at x 400 from y 10 to 85. It sits between
                // the date pickers, which end near x 372, and the account area, which starts at x
                // 425. The using block disposes the pen on each paint.
                g.DrawLine(silverPen, x, top, x, top + 75);
            }
        }

        /// <summary>
        /// On a failed account switch the Search button is disabled and the message shown;
        /// otherwise the button is enabled again. The page resets in both cases.
        /// </summary>
        private void CboAccountsAccountChanged(bool switchTokenError, string message)
        {
            if (switchTokenError)
            {
                SetButtonState(false);
                ShowErrors(message);
            }
            else
            {
                SetButtonState(true);
            }
            ResetPageNumber();
        }

        #endregion

        #region "Public Methods"

        public void UpdateRequestModel(TradesRequestModel requestModel)
        {
            // Keeps the reference rather than a copy, so values written by searches are visible
            // through the caller's reference.
            _requestModel = requestModel;
        }

        #endregion

        #region "Dispose"

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                // Only this field is cleared; the shared GraphicsManager instance itself is not
                // disposed here.
                _graphicsManager = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region "Component Declarations and InitializeComponent"

        private System.ComponentModel.IContainer components = null;
        private RadioButton radioLast;
        private RadioButton radioFrom;
        private RadioButton radioOrderId;
        private Label lblTo;
        private DateSelector dateStart;
        private DateSelector dateEnd;
        private AccountListCtl cboAccounts;
        private Label lblRecPerPage;
        private ComboBox cboRecPerPage;
        private GraphicsButton btnViewHistory;
        private TextBox txtOrderID;
        private ComboBox cboLastDate;
        private Label lblStartDate;

        /// <summary>
        /// Builds, places and wires every child control; the order-ID radio and box and the
        /// per-page combo and label start hidden. Handlers wired here can fire during the
        /// constructor's later Initialise calls, while _requestModel is still null.
        /// </summary>
        private void InitializeComponent()
        {
            radioLast = new RadioButton();
            radioFrom = new RadioButton();
            radioOrderId = new RadioButton();
            lblTo = new Label();
            dateStart = new DateSelector();
            dateEnd = new DateSelector();
            lblRecPerPage = new Label();
            cboRecPerPage = new ComboBox();
            txtOrderID = new TextBox();
            cboLastDate = new ComboBox();
            btnViewHistory = new GraphicsButton();
            lblStartDate = new Label();
            cboAccounts = new AccountListCtl();
            SuspendLayout();
            // 
            // radioLast
            // 
            radioLast.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            radioLast.Location = new Point(25, 11);
            radioLast.Name = "radioLast";
            radioLast.Size = new Size(90, 17);
            radioLast.TabIndex = 0;
            radioLast.TabStop = true;
            radioLast.Text = "In time period";
            radioLast.TextAlign = ContentAlignment.MiddleRight;
            radioLast.UseVisualStyleBackColor = true;
            radioLast.CheckedChanged += RadioLastCheckedChanged;
            // 
            // radioFrom
            // 
            radioFrom.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            radioFrom.Location = new Point(25, 40);
            radioFrom.Name = "radioFrom";
            radioFrom.Size = new Size(100, 17);
            radioFrom.TabIndex = 1;
            radioFrom.TabStop = true;
            radioFrom.Text = "Between Dates";
            radioFrom.TextAlign = ContentAlignment.MiddleRight;
            radioFrom.UseVisualStyleBackColor = true;
            radioFrom.CheckedChanged += RadioFromCheckedChanged;
            // 
            // radioOrderId
            // 
            radioOrderId.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            radioOrderId.Location = new Point(317, 8);
            radioOrderId.Name = "radioOrderId";
            radioOrderId.Size = new Size(85, 17);
            radioOrderId.TabIndex = 2;
            radioOrderId.TabStop = true;
            radioOrderId.Text = "Order ID:";
            radioOrderId.TextAlign = ContentAlignment.MiddleRight;
            radioOrderId.UseVisualStyleBackColor = true;
            radioOrderId.Visible = false;
            radioOrderId.CheckedChanged += RadioOrderIdCheckedChanged;
            // 
            // lblTo
            // 
            lblTo.AutoSize = true;
            lblTo.Location = new Point(157, 68);
            lblTo.Name = "lblTo";
            lblTo.Size = new Size(52, 13);
            lblTo.TabIndex = 3;
            lblTo.Text = "End Date";
            // 
            // dateStart
            // 
            dateStart.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dateStart.Location = new Point(216, 40);
            dateStart.Name = "dateStart";
            dateStart.Size = new Size(156, 20);
            dateStart.TabIndex = 4;
            dateStart.Value = new DateTime(2013, 8, 5, 23, 59, 59, 0);
            dateStart.ValueChanged += DateStartValueChanged;
            // 
            // dateEnd
            // 
            dateEnd.CalendarFont = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dateEnd.Location = new Point(216, 65);
            dateEnd.Name = "dateEnd";
            dateEnd.Size = new Size(156, 20);
            dateEnd.TabIndex = 5;
            dateEnd.Value = new DateTime(2013, 8, 5, 23, 59, 59, 0);
            dateEnd.ValueChanged += DateEndValueChanged;
            // 
            // cboAccounts
            // 
            cboAccounts.BackColor = Color.Transparent;
            cboAccounts.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cboAccounts.Location = new Point(425, 0);
            cboAccounts.Name = "cboAccounts";
            cboAccounts.SelectedItem = null;
            cboAccounts.ShowLabel = false;
            cboAccounts.Size = new Size(196, 53);
            cboAccounts.TabIndex = 7;
            cboAccounts.AccountChanged += CboAccountsAccountChanged;
            // 
            // lblRecPerPage
            // 
            lblRecPerPage.AutoSize = true;
            lblRecPerPage.Location = new Point(595, 68);
            lblRecPerPage.Name = "lblRecPerPage";
            lblRecPerPage.Size = new Size(54, 13);
            lblRecPerPage.TabIndex = 9;
            lblRecPerPage.Text = "Per Page:";
            lblRecPerPage.Visible = false;
            // 
            // cboRecPerPage
            // 
            cboRecPerPage.FormattingEnabled = true;
            cboRecPerPage.Location = new Point(667, 65);
            cboRecPerPage.Name = "cboRecPerPage";
            cboRecPerPage.Size = new Size(118, 21);
            cboRecPerPage.TabIndex = 8;
            cboRecPerPage.Visible = false;
            // 
            // txtOrderID
            // 
            txtOrderID.Location = new Point(417, 4);
            txtOrderID.Name = "txtOrderID";
            txtOrderID.Size = new Size(156, 20);
            txtOrderID.TabIndex = 12;
            txtOrderID.Visible = false;
            // 
            // cboLastDate
            // 
            cboLastDate.FormattingEnabled = true;
            cboLastDate.Location = new Point(121, 11);
            cboLastDate.Name = "cboLastDate";
            cboLastDate.Size = new Size(156, 21);
            cboLastDate.TabIndex = 13;
            cboLastDate.SelectedIndexChanged += CboLastDateSelectedIndexChanged;
            // 
            // btnViewHistory
            // 
            btnViewHistory.AllowKeyboard = true;
            btnViewHistory.Depressed = DealingRest.Properties.Resources.submit_button_silver_pressed;
            btnViewHistory.DialogResult = DialogResult.None;
            btnViewHistory.Disabled = null;
            btnViewHistory.DrawDropDownArrow = false;
            btnViewHistory.DrawFocusRectangle = false;
            btnViewHistory.Highlit = DealingRest.Properties.Resources.submit_button_silver_hover;
            btnViewHistory.Icon = null;
            btnViewHistory.LabelColor = Color.White;
            btnViewHistory.LabelFont = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnViewHistory.LabelText = "Search";
            btnViewHistory.Location = new Point(432, 57);
            btnViewHistory.Name = "btnViewHistory";
            btnViewHistory.Normal = DealingRest.Properties.Resources.submit_button_silver_normal;
            btnViewHistory.Size = new Size(112, 24);
            btnViewHistory.TabIndex = 10;
            btnViewHistory.MouseClick += BtnViewHistoryMouseClick;
            // 
            // lblStartDate
            // 
            lblStartDate.AutoSize = true;
            lblStartDate.Location = new Point(157, 40);
            lblStartDate.Name = "lblStartDate";
            lblStartDate.Size = new Size(53, 13);
            lblStartDate.TabIndex = 14;
            lblStartDate.Text = "Start date";
            // 
            // TradeHistorySearchCtl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Controls.Add(lblStartDate);
            Controls.Add(cboLastDate);
            Controls.Add(txtOrderID);
            Controls.Add(btnViewHistory);
            Controls.Add(lblRecPerPage);
            Controls.Add(cboRecPerPage);
            Controls.Add(cboAccounts);
            Controls.Add(dateEnd);
            Controls.Add(dateStart);
            Controls.Add(lblTo);
            Controls.Add(radioOrderId);
            Controls.Add(radioFrom);
            Controls.Add(radioLast);
            DoubleBuffered = true;
            ForeColor = Color.Black;
            Name = "TradeHistorySearchCtl";
            Size = new Size(1178, 97);
            Paint += TradeHistorySearchCtlPaint;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #region "Delegates"

        public delegate void OnExportHistoryDlg();
        public delegate void OnViewHistoryDlg();

        #endregion
    }
}
