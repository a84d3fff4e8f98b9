/*
 * A Windows Forms control that shows one trade's details in a header, a main panel, a totals strip
 * and a footer, plus a table of cash items that is built at run time. InitializeComponent creates
 * and places the fixed labels. Initialise then sets their captions, copies the asset fields into
 * them and walks the cash list. A cash item with summary code "20015" fills the amount label in
 * the totals strip. Every other cash item becomes a row in a TableLayoutPanel, which is added to
 * flowPnlCash before OnViewSizeChanged is raised. FormatValue formats all money text, and the five
 * panel paint handlers share PaintBackground.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DealingRest.Controls;
using DealingRest.Utils;
using LORROTEC.L2.FrontEnd.DealingRest.Responses;
using L2.Business;
using L2.Business.Rest.Trades;
using L2.Business.Rest.Utils;
using L2.GeneralFunctionLibrary;

namespace DealingRest.Trades
{
    /// <summary>
    /// The control is filled by calling Initialise once the designer controls exist, and ShowErrors
    /// can be called from any thread.
    /// </summary>
    public class TradeDetailsMainCtl : UserControl
    {
        public delegate void OnViewHistoryDlg();

        public delegate void OnViewSizeChangedDlg();

        /// <summary>
        /// Raised at most once per Initialise call, only when the cash list has at least one item,
        /// and only after the cash table is in flowPnlCash, so handlers see the final content.
        /// </summary>
        public event OnViewSizeChangedDlg OnViewSizeChanged;

        /// <summary>
        /// Shared singleton that PaintBackground uses for the gradient; Dispose sets it to null.
        /// </summary>
        private GraphicsManager _graphicsManager = GraphicsManager.Instance;
        /// <summary>
        /// Description and value labels in each cash row are 200 and 100 pixels wide and 15 high.
        /// </summary>
        private readonly Size _cashItemDescriptionSize = new Size(200, 15);
        private readonly Size _cashItemValueSize = new Size(100, 15);
        // One font each for the descriptions and values of every cash row, disposed with the control.
        private readonly Font _cashItemDescriptionFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        private readonly Font _cashItemValueFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));

        /// <summary>
        /// Only creates the designer controls; the labels hold design-time text until Initialise
        /// runs.
        /// </summary>
        public TradeDetailsMainCtl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Captions are set first, so they change even when details is null; every other step is
        /// skipped when details is null.
        /// </summary>
        public void Initialise(TradeHistoryDetailsV2 details)
        {
            SetLabels();
            if (details != null)
            {
                List<CashDetailsV2> cashList = null;
                lblTradeDateValue.Text = details.TradeDate;
                lblTotalValue.Text = lblAmountValue.Text = "0.00";
                var currency = string.Empty;
                if (details.Asset != null)
                {
                    var asset = details.Asset;
                    lblTypeValue.Text = asset.Type;
                    lblSettlementDateValue.Text = asset.SettlementDate;
                    lblPriceValue.Text = asset.AssetDisplayPrice;
                    // Any Direction other than exactly "BUY", including null or lower case, shows
                    // "Sold".
                    lblSide.Text = asset.Direction == "BUY" ? "Bought" : "Sold";
                    lblQuantityValue.Text = asset.ScaledSize;
                    lblOrderIDValue.Text = asset.OrderID;
                    lblAccountValue.Text = asset.AccountId;
                    lblISIN.Text = asset.Isin;
                    lblTradeTimeValue.Text = asset.TradeTime;
                    lblInstrument.Text = asset.InstrumentDesc;
                    currency = Currency.ConsiderationCurrency(CurrencyMappingFactory.Instance.GetCurrency(asset.Currency));
                    // An empty or "?" result from the currency lookup means no prefix is added.
                    currency = !string.IsNullOrEmpty(currency) && currency != "?" ? currency : string.Empty;
                    lblAmountValue.Text = currency + lblAmountValue.Text;
                    lblTotalValue.Text = currency + lblTotalValue.Text;
                    lblSettlementStatusValue.Text = TradesHelper.SetSettlementStatusText(asset.SettlementStatus);
                    lblVenueIdValue.Text = asset.Venue;
                    lblTradeTypeValue.Text = asset.OrderType;
                }

                if (details.Cash != null)
                {
                    cashList = details.Cash;
                }

                // A null or empty cash list adds no table and raises no event, so the total stays
                // at its default.
                if (cashList != null && cashList.Count >= 1)
                {
                    var panel = new TableLayoutPanel
                        {
                            AutoSize = true,
                            Anchor = AnchorStyles.Bottom | AnchorStyles.Right
                        };
                    // Keeps the panel's X position and pins its top to 0.
                    panel.Location = new Point(panel.Location.X, 0);
                    // The row counter is incremented before each use, so the first row goes in row
                    // 1 and row 0 and column 0 stay empty. Column 1 holds the description, column
                    // 2 the separator and column 3 the value.
                    var row = 0;
                    foreach (var item in cashList)
                    {
                        // display trade amount seperately with trade currency
                        if (item.SummaryCode == "20015")
                        {
                            double result;
                            // Only a numeric TransactionValue replaces the default amount text.
                            // The currency here comes from ConsiderationCurrency, while the other
                            // rows use Prefix.
                            if (double.TryParse(item.TransactionValue, out result))
                            {
                                currency = Currency.ConsiderationCurrency(CurrencyMappingFactory.Instance.GetCurrency(item.TransactionCurrency));
                                lblAmountValue.Text = FormatValue(currency, result);
                                lblTradeAmountValue.Visible = false;
                            }
                            // show trade value in the trade currency (brackets added)
                            if (!string.IsNullOrEmpty(item.TradeValue) && item.TradeValue != item.TransactionValue)
                            {
                                // This parse is only a check; DisplayTradeValueCurrency parses
                                // TradeValue again for its own text.
                                if (double.TryParse(item.TradeValue, out result))
                                {
                                    DisplayTradeValueCurrency(item);
                                }
                            }
                        }
                        else
                        {
                            // Only items other than "20015" take a row, so rows stay contiguous
                            // even when that item comes in the middle of the list.
                            row++;
                            var font = _cashItemDescriptionFont;
                            panel.Controls.Add(
                                CreateCashItemLabel(item.SummaryCodeDescription ?? item.SummaryCode, ContentAlignment.BottomRight, AnchorStyles.Right, null, font, _cashItemDescriptionSize),
                                1,
                                row);

                            var seperator = new SeperatorCtl(Color.DimGray, 100);
                            panel.Controls.Add(
                                seperator,
                                2,
                                row);

                            font = _cashItemValueFont;
                            var transactionCurrency = CurrencyMappingFactory.Instance.GetCurrency(item.TransactionCurrency);

                            // A numeric TransactionValue is reformatted with the transaction
                            // currency's prefix; other text is shown as it is.
                            var lbl = CreateCashItemLabel(item.TransactionValue, ContentAlignment.BottomRight, AnchorStyles.Right, transactionCurrency.Prefix, font, _cashItemValueSize);

                            // show trade value in the trade currency (brackets added)
                            if (!string.IsNullOrEmpty(item.TradeValue) && item.TradeValue != item.TransactionValue)
                            {
                                double result;
                                // When the trade value differs and parses, the value cell becomes
                                // a 180x30 top-down flow panel. The transaction label sits above a
                                // grey bracketed trade-value label, and the separator is narrowed
                                // by 80 pixels to make room.
                                if (double.TryParse(item.TradeValue, out result))
                                {
                                    var tradeCurrency = CurrencyMappingFactory.Instance.GetCurrency(item.TradeCurrency);
                                    var flowPanel = new FlowLayoutPanel();
                                    seperator.Size = new Size(seperator.Width - 80, seperator.Height);
                                    flowPanel.Size = new Size(180, 30);
                                    flowPanel.FlowDirection = FlowDirection.TopDown;
                                    flowPanel.Controls.Add(lbl);
                                    flowPanel.Controls.Add(CreateMultiCurrencyCashItemLabel(item.TradeValue, item.ConversionToRateUsed,
                                                                                            ContentAlignment.TopRight, tradeCurrency.Prefix, font));

                                    panel.Controls.Add(flowPanel, 3, row);
                                }
                            }
                            else
                            {
                                panel.Controls.Add(lbl, 3, row);
                            }
                        }
                    }

                    // add total if available
                    if (details.Asset != null)
                    {
                        // SingleOrDefault throws if more than one amount has type TOTAL_AMOUNT. If
                        // there is none, the total keeps its default text.
                        var totalAmount = details.Asset.Amounts.SingleOrDefault(a => a.AmountType == "TOTAL_AMOUNT");
                        if (totalAmount != null)
                        {
                            var currencyObj = CurrencyMappingFactory.Instance.GetCurrency(totalAmount.Currency);
                            double amount;
                            // A total value that doesn't parse leaves the default text, which has
                            // the consideration currency prefix.
                            if (double.TryParse(totalAmount.Value, out amount))
                            {
                                lblTotalValue.Text = FormatValue(currencyObj.Prefix, amount);
                            }
                        }
                    }
                    // The table is added only after every row is built, so the event below fires
                    // with the full layout in place.
                    flowPnlCash.Controls.Add(panel);
                    if (OnViewSizeChanged != null)
                    {
                        OnViewSizeChanged();
                    }
                }
            }
        }

        /// <summary>
        /// When called off the UI thread, this queues the popup with BeginInvoke and returns
        /// without waiting for it.
        /// </summary>
        public void ShowErrors(string message)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => ShowErrorPanel(message)));
            }
            else
            {
                ShowErrorPanel(message);
            }
        }

        /// <summary>
        /// Captions come from PropertyHelper display names. Six of them get a trailing colon;
        /// quantity and price don't.
        /// </summary>
        private void SetLabels()
        {
            lblOrderID.Text = PropertyHelper.GetDisplayName(typeof(asset), "OrderID") + ":";
            lblType.Text = PropertyHelper.GetDisplayName(typeof(asset), "Type") + ":";
            lblSettlementDate.Text = PropertyHelper.GetDisplayName(typeof(asset), "SettlementDate") + ":";
            lblTradeTime.Text = PropertyHelper.GetDisplayName(typeof(asset), "TradeTime") + ":";
            lblTradeDate.Text = PropertyHelper.GetDisplayName(typeof(asset), "TradeDate") + ":";
            lblAccount.Text = PropertyHelper.GetDisplayName(typeof(TransactionHistoryDetailsResponse), "AccountID") + ":";
            lblQuantity.Text = PropertyHelper.GetDisplayName(typeof(asset), "ScaledSize");
            lblPrice.Text = PropertyHelper.GetDisplayName(typeof(asset), "Price");
        }

        /// <summary>
        /// Text that parses as a double is reformatted through FormatValue with the given currency;
        /// null, empty or non-numeric text is used unchanged. Example: "1234.5" with prefix P
        /// becomes " P 1,234.50".
        /// </summary>
        private Label CreateCashItemLabel(string text, ContentAlignment textAlign, AnchorStyles anchorStyle, string currency, Font font, Size size)
        {
            double result;
            var label = new Label
                {
                    Anchor = anchorStyle,
                    Font = font,
                    Size = size,
                    Text = !string.IsNullOrEmpty(text) && double.TryParse(text, out result) ? FormatValue(currency, result) : text,
                    TextAlign = textAlign
                };
            return label;
        }

        /// <summary>
        /// The bracketed text built here no longer parses as a double, so CreateCashItemLabel keeps
        /// it verbatim instead of formatting it again.
        /// </summary>
        private Label CreateMultiCurrencyCashItemLabel(string text, string conversionToRateUsedText, ContentAlignment textAlign, string currency, Font font)
        {
            double result;
            var transactionValueText = !string.IsNullOrEmpty(text) && double.TryParse(text, out result) ? FormatValue(currency, result) : text;

            Label label;

            decimal conversionToRateUsed;
            if (decimal.TryParse(conversionToRateUsedText, out conversionToRateUsed))
            {
                // N6 gives six decimals with group separators, so a rate of 1.2345 shows as
                // "1.234500".
                var tradeValueText = string.Format("({0} @ {1:N6})", transactionValueText, conversionToRateUsed);
                label = CreateCashItemLabel(tradeValueText, textAlign, AnchorStyles.Left, currency, font, new Size(180, 15));
            }
            else
            {
                var tradeValueText = string.Format("({0})", transactionValueText);
                label = CreateCashItemLabel(tradeValueText, textAlign, AnchorStyles.Left, currency, font, new Size(180, 15));
            }

            label.ForeColor = Color.DarkGray;

            return label;
        }

        /// <summary>
        /// The sign is moved in front of the currency and the magnitude gets thousands separators
        /// and two decimals. Example: -1234.567 with "P" gives "- P 1,234.57", and +1234.567 gives
        /// " P 1,234.57". The leading space appears because the empty sign is still followed by a
        /// space.
        /// </summary>
        private string FormatValue(string currency, double value)
        {
            var isNegative = string.Empty;
            if (value < 0)
            {
                value *= -1;
                isNegative = "-";
            }
            return string.Format("{0} {1} {2}", isNegative, currency, string.Format("{0:#,0.00}", value));
        }

        private void ShowErrorPanel(string message)
        {
            PopupPanelHelper.ShowPopupPanel(this, message, Color.Crimson, new ExceptionFrm());
        }

        private void DisplayTradeValueCurrency(CashDetailsV2 item)
        {
            lblTradeAmountValue.Visible = true;
            // Moves the amount label up to y 4 so the second line fits. The trade label is shifted
            // 50 left and widened by 50 from its current position and size.
            lblAmountValue.Location = new Point(40, 4);
            var currencyObj = CurrencyMappingFactory.Instance.GetCurrency(item.TradeCurrency);
            lblTradeAmountValue.Location = new Point(lblTradeAmountValue.Location.X - 50, lblTradeAmountValue.Location.Y);
            lblTradeAmountValue.Size = new Size(lblTradeAmountValue.Size.Width + 50, lblTradeAmountValue.Size.Height);
            double result;

            decimal conversionToRateUsedResult;
            if (decimal.TryParse(item.ConversionToRateUsed, out conversionToRateUsedResult))
            {
                // The same text as a multi-currency cash row: formatted trade value plus a
                // six-decimal rate, or the value alone when the rate doesn't parse.
                lblTradeAmountValue.Text = string.Format("({0} @ {1:N6})",
                                                         !string.IsNullOrEmpty(item.TradeValue) && double.TryParse(item.TradeValue, out result) ? FormatValue(currencyObj.Prefix, result) : item.TradeValue,
                                                         conversionToRateUsedResult);
            }
            else
            {
                lblTradeAmountValue.Text = string.Format("({0})",
                                                         !string.IsNullOrEmpty(item.TradeValue) && double.TryParse(item.TradeValue, out result) ? FormatValue(currencyObj.Prefix, result) : item.TradeValue);
            }
        }
        /// <summary>
        /// All five paint handlers wired in InitializeComponent call the same routine, so each
        /// panel gets the same gradient.
        /// </summary>
        private void PnlMainPaint(object sender, PaintEventArgs e)
        {
            PaintBackground(e);
        }

        private void FlowPnlCashPaint(object sender, PaintEventArgs e)
        {
            PaintBackground(e);
        }

        private void PnlFooterPaint(object sender, PaintEventArgs e)
        {
            PaintBackground(e);
        }

        private void PnlHeaderPaint(object sender, PaintEventArgs e)
        {
            PaintBackground(e);
        }

        private void Panel2Paint(object sender, PaintEventArgs e)
        {
            PaintBackground(e);
        }

        /// <summary>
        /// Renders over this control's ClientRectangle, not the sender panel's bounds, and skips
        /// drawing when either dimension is zero. OnPaint then raises this control's Paint with the
        /// panel's Graphics.
        /// </summary>
        private void PaintBackground(PaintEventArgs e)
        {
            OnPaintBackground(e);
            if (ClientRectangle.Width > 0 && ClientRectangle.Height > 0)
            {
                _graphicsManager.RenderBackground(e.Graphics, ClientRectangle, Color.Black,
                    Color.FromArgb(61, 61, 61), 0F, true);
                OnPaint(e);
            }
        }

        /// <summary>
        /// _graphicsManager is cleared only when a components container exists, but the fonts are
        /// disposed on every disposing call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                _graphicsManager = null;
                components.Dispose();
            }
            base.Dispose(disposing);
            // After the labels that use them are gone.
            if (disposing)
            {
                _cashItemDescriptionFont.Dispose();
                _cashItemValueFont.Dispose();
            }
        }

        #region Designer generated code

        /// <summary>
        /// Designer container; Dispose releases it when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label lblTradeDate;
        private Label lblType;
        private Label lblTypeValue;
        private Label lblSettlementDate;
        private Label lblTradeTime;
        private Label lblTradeDateValue;
        private Label lblTradeTimeValue;
        private Label lblSettlementDateValue;
        private Panel pnlMain;
        private Panel pnlHeader;
        private Panel pnlTotals;
        private Panel panel2;
        private Label lblPriceValue;
        private Label lblAmountValue;
        private Label lblQuantityValue;
        private Label lblPrice;
        private Label lblAmount;
        private Label lblQuantity;
        private Label lblOrderIDValue;
        private Label lblAccountValue;
        private Label lblOrderID;
        private Label lblAccount;
        private Label lblSide;
        private Label lblInstrument;
        private Label lblISIN;
        private FlowLayoutPanel flowPnlCash;
        private Panel pnlFooter;
        private Label lblTotalValue;
        private Label lblTotal;
        private Panel pnlAmount;
        private Panel pnlAmountValue;
        private Panel panel1;
        private Label lblSettlementStatus;
        private Label lblSettlementStatusValue;
        private Label lblVenueIdValue;
        private Label lblVenueId;
        private Label lblTradeTypeValue;
        private Label lblTradeType;
        /// <summary>
        /// Hidden by Initialise when a "20015" amount parses, and shown again by
        /// DisplayTradeValueCurrency when a differing trade value exists.
        /// </summary>
        private Label lblTradeAmountValue;

        /// <summary>
        /// Designer layout: header at y 0, main at 59, totals at 172, footer at 245, and the cash
        /// flow panel at 247. The cash panel flows right to left, so the built table lines up with
        /// the right-hand value columns at x 480.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTradeDate = new System.Windows.Forms.Label();
            this.lblType = new System.Windows.Forms.Label();
            this.lblTypeValue = new System.Windows.Forms.Label();
            this.lblSettlementDate = new System.Windows.Forms.Label();
            this.lblTradeTime = new System.Windows.Forms.Label();
            this.lblTradeDateValue = new System.Windows.Forms.Label();
            this.lblTradeTimeValue = new System.Windows.Forms.Label();
            this.lblSettlementDateValue = new System.Windows.Forms.Label();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.lblVenueIdValue = new System.Windows.Forms.Label();
            this.lblVenueId = new System.Windows.Forms.Label();
            this.lblTradeTypeValue = new System.Windows.Forms.Label();
            this.lblTradeType = new System.Windows.Forms.Label();
            this.lblSettlementStatusValue = new System.Windows.Forms.Label();
            this.lblSettlementStatus = new System.Windows.Forms.Label();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblOrderIDValue = new System.Windows.Forms.Label();
            this.lblAccountValue = new System.Windows.Forms.Label();
            this.lblOrderID = new System.Windows.Forms.Label();
            this.lblAccount = new System.Windows.Forms.Label();
            this.lblSide = new System.Windows.Forms.Label();
            this.lblInstrument = new System.Windows.Forms.Label();
            this.lblISIN = new System.Windows.Forms.Label();
            this.pnlTotals = new System.Windows.Forms.Panel();
            this.pnlAmount = new System.Windows.Forms.Panel();
            this.lblAmount = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlAmountValue = new System.Windows.Forms.Panel();
            this.lblTradeAmountValue = new System.Windows.Forms.Label();
            this.lblAmountValue = new System.Windows.Forms.Label();
            this.lblPriceValue = new System.Windows.Forms.Label();
            this.lblQuantityValue = new System.Windows.Forms.Label();
            this.lblPrice = new System.Windows.Forms.Label();
            this.lblQuantity = new System.Windows.Forms.Label();
            this.flowPnlCash = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblTotalValue = new System.Windows.Forms.Label();
            this.lblTotal = new System.Windows.Forms.Label();
            this.pnlMain.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.pnlTotals.SuspendLayout();
            this.pnlAmount.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlAmountValue.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTradeDate
            // 
            this.lblTradeDate.AutoSize = true;
            this.lblTradeDate.BackColor = System.Drawing.Color.Transparent;
            this.lblTradeDate.Location = new System.Drawing.Point(16, 19);
            this.lblTradeDate.Name = "lblTradeDate";
            this.lblTradeDate.Size = new System.Drawing.Size(67, 13);
            this.lblTradeDate.TabIndex = 9;
            this.lblTradeDate.Text = "Trade Date: ";
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.BackColor = System.Drawing.Color.Transparent;
            this.lblType.Location = new System.Drawing.Point(391, 38);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(34, 13);
            this.lblType.TabIndex = 13;
            this.lblType.Text = "Type:";
            // 
            // lblTypeValue
            // 
            this.lblTypeValue.AutoSize = true;
            this.lblTypeValue.BackColor = System.Drawing.Color.Transparent;
            this.lblTypeValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTypeValue.Location = new System.Drawing.Point(524, 38);
            this.lblTypeValue.Name = "lblTypeValue";
            this.lblTypeValue.Size = new System.Drawing.Size(0, 13);
            this.lblTypeValue.TabIndex = 15;
            // 
            // lblSettlementDate
            // 
            this.lblSettlementDate.AutoSize = true;
            this.lblSettlementDate.BackColor = System.Drawing.Color.Transparent;
            this.lblSettlementDate.Location = new System.Drawing.Point(16, 74);
            this.lblSettlementDate.Name = "lblSettlementDate";
            this.lblSettlementDate.Size = new System.Drawing.Size(86, 13);
            this.lblSettlementDate.TabIndex = 16;
            this.lblSettlementDate.Text = "Settlement Date:";
            // 
            // lblTradeTime
            // 
            this.lblTradeTime.AutoSize = true;
            this.lblTradeTime.BackColor = System.Drawing.Color.Transparent;
            this.lblTradeTime.Location = new System.Drawing.Point(16, 48);
            this.lblTradeTime.Name = "lblTradeTime";
            this.lblTradeTime.Size = new System.Drawing.Size(67, 13);
            this.lblTradeTime.TabIndex = 17;
            this.lblTradeTime.Text = "Trade Time: ";
            // 
            // lblTradeDateValue
            // 
            this.lblTradeDateValue.AutoSize = true;
            this.lblTradeDateValue.BackColor = System.Drawing.Color.Transparent;
            this.lblTradeDateValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTradeDateValue.Location = new System.Drawing.Point(132, 19);
            this.lblTradeDateValue.Name = "lblTradeDateValue";
            this.lblTradeDateValue.Size = new System.Drawing.Size(0, 13);
            this.lblTradeDateValue.TabIndex = 18;
            // 
            // lblTradeTimeValue
            // 
            this.lblTradeTimeValue.AutoSize = true;
            this.lblTradeTimeValue.BackColor = System.Drawing.Color.Transparent;
            this.lblTradeTimeValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTradeTimeValue.Location = new System.Drawing.Point(132, 48);
            this.lblTradeTimeValue.Name = "lblTradeTimeValue";
            this.lblTradeTimeValue.Size = new System.Drawing.Size(0, 13);
            this.lblTradeTimeValue.TabIndex = 19;
            // 
            // lblSettlementDateValue
            // 
            this.lblSettlementDateValue.AutoSize = true;
            this.lblSettlementDateValue.BackColor = System.Drawing.Color.Transparent;
            this.lblSettlementDateValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSettlementDateValue.Location = new System.Drawing.Point(132, 74);
            this.lblSettlementDateValue.Name = "lblSettlementDateValue";
            this.lblSettlementDateValue.Size = new System.Drawing.Size(0, 13);
            this.lblSettlementDateValue.TabIndex = 20;
            // 
            // pnlMain
            // 
            this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMain.Controls.Add(this.lblVenueIdValue);
            this.pnlMain.Controls.Add(this.lblVenueId);
            this.pnlMain.Controls.Add(this.lblTradeTypeValue);
            this.pnlMain.Controls.Add(this.lblTradeType);
            this.pnlMain.Controls.Add(this.lblSettlementStatusValue);
            this.pnlMain.Controls.Add(this.lblSettlementStatus);
            this.pnlMain.Controls.Add(this.lblTradeDate);
            this.pnlMain.Controls.Add(this.lblSettlementDateValue);
            this.pnlMain.Controls.Add(this.lblType);
            this.pnlMain.Controls.Add(this.lblTradeTimeValue);
            this.pnlMain.Controls.Add(this.lblTypeValue);
            this.pnlMain.Controls.Add(this.lblTradeDateValue);
            this.pnlMain.Controls.Add(this.lblSettlementDate);
            this.pnlMain.Controls.Add(this.lblTradeTime);
            this.pnlMain.Location = new System.Drawing.Point(0, 59);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(681, 116);
            this.pnlMain.TabIndex = 21;
            this.pnlMain.Paint += new System.Windows.Forms.PaintEventHandler(this.PnlMainPaint);
            // 
            // lblVenueIdValue
            // 
            this.lblVenueIdValue.AutoSize = true;
            this.lblVenueIdValue.BackColor = System.Drawing.Color.Transparent;
            this.lblVenueIdValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVenueIdValue.Location = new System.Drawing.Point(524, 64);
            this.lblVenueIdValue.Name = "lblVenueIdValue";
            this.lblVenueIdValue.Size = new System.Drawing.Size(0, 13);
            this.lblVenueIdValue.TabIndex = 26;
            // 
            // lblVenueId
            // 
            this.lblVenueId.AutoSize = true;
            this.lblVenueId.BackColor = System.Drawing.Color.Transparent;
            this.lblVenueId.Location = new System.Drawing.Point(391, 64);
            this.lblVenueId.Name = "lblVenueId";
            this.lblVenueId.Size = new System.Drawing.Size(53, 13);
            this.lblVenueId.TabIndex = 25;
            this.lblVenueId.Text = "Venue Id:";
            // 
            // lblTradeTypeValue
            // 
            this.lblTradeTypeValue.AutoSize = true;
            this.lblTradeTypeValue.BackColor = System.Drawing.Color.Transparent;
            this.lblTradeTypeValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTradeTypeValue.Location = new System.Drawing.Point(524, 13);
            this.lblTradeTypeValue.Name = "lblTradeTypeValue";
            this.lblTradeTypeValue.Size = new System.Drawing.Size(0, 13);
            this.lblTradeTypeValue.TabIndex = 24;
            // 
            // lblTradeType
            // 
            this.lblTradeType.AutoSize = true;
            this.lblTradeType.BackColor = System.Drawing.Color.Transparent;
            this.lblTradeType.Location = new System.Drawing.Point(391, 13);
            this.lblTradeType.Name = "lblTradeType";
            this.lblTradeType.Size = new System.Drawing.Size(65, 13);
            this.lblTradeType.TabIndex = 23;
            this.lblTradeType.Text = "Trade Type:";
            // 
            // lblSettlementStatusValue
            // 
            this.lblSettlementStatusValue.AutoSize = true;
            this.lblSettlementStatusValue.BackColor = System.Drawing.Color.Transparent;
            this.lblSettlementStatusValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSettlementStatusValue.Location = new System.Drawing.Point(524, 87);
            this.lblSettlementStatusValue.Name = "lblSettlementStatusValue";
            this.lblSettlementStatusValue.Size = new System.Drawing.Size(0, 13);
            this.lblSettlementStatusValue.TabIndex = 22;
            // 
            // lblSettlementStatus
            // 
            this.lblSettlementStatus.AutoSize = true;
            this.lblSettlementStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblSettlementStatus.Location = new System.Drawing.Point(391, 87);
            this.lblSettlementStatus.Name = "lblSettlementStatus";
            this.lblSettlementStatus.Size = new System.Drawing.Size(93, 13);
            this.lblSettlementStatus.TabIndex = 21;
            this.lblSettlementStatus.Text = "Settlement Status:";
            // 
            // pnlHeader
            // 
            this.pnlHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlHeader.Controls.Add(this.lblOrderIDValue);
            this.pnlHeader.Controls.Add(this.lblAccountValue);
            this.pnlHeader.Controls.Add(this.lblOrderID);
            this.pnlHeader.Controls.Add(this.lblAccount);
            this.pnlHeader.Controls.Add(this.lblSide);
            this.pnlHeader.Controls.Add(this.lblInstrument);
            this.pnlHeader.Controls.Add(this.lblISIN);
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(681, 59);
            this.pnlHeader.TabIndex = 22;
            this.pnlHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.PnlHeaderPaint);
            // 
            // lblOrderIDValue
            // 
            this.lblOrderIDValue.AutoSize = true;
            this.lblOrderIDValue.BackColor = System.Drawing.Color.Transparent;
            this.lblOrderIDValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOrderIDValue.Location = new System.Drawing.Point(546, 35);
            this.lblOrderIDValue.Name = "lblOrderIDValue";
            this.lblOrderIDValue.Size = new System.Drawing.Size(51, 13);
            this.lblOrderIDValue.TabIndex = 22;
            this.lblOrderIDValue.Text = "order Id";
            // 
            // lblAccountValue
            // 
            this.lblAccountValue.AutoSize = true;
            this.lblAccountValue.BackColor = System.Drawing.Color.Transparent;
            this.lblAccountValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAccountValue.Location = new System.Drawing.Point(546, 9);
            this.lblAccountValue.Name = "lblAccountValue";
            this.lblAccountValue.Size = new System.Drawing.Size(53, 13);
            this.lblAccountValue.TabIndex = 21;
            this.lblAccountValue.Text = "account";
            // 
            // lblOrderID
            // 
            this.lblOrderID.AutoSize = true;
            this.lblOrderID.BackColor = System.Drawing.Color.Transparent;
            this.lblOrderID.Location = new System.Drawing.Point(490, 35);
            this.lblOrderID.Name = "lblOrderID";
            this.lblOrderID.Size = new System.Drawing.Size(50, 13);
            this.lblOrderID.TabIndex = 20;
            this.lblOrderID.Text = "Order ID:";
            // 
            // lblAccount
            // 
            this.lblAccount.AutoSize = true;
            this.lblAccount.BackColor = System.Drawing.Color.Transparent;
            this.lblAccount.Location = new System.Drawing.Point(490, 9);
            this.lblAccount.Name = "lblAccount";
            this.lblAccount.Size = new System.Drawing.Size(50, 13);
            this.lblAccount.TabIndex = 19;
            this.lblAccount.Text = "Account:";
            // 
            // lblSide
            // 
            this.lblSide.BackColor = System.Drawing.Color.Transparent;
            this.lblSide.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSide.Location = new System.Drawing.Point(391, 15);
            this.lblSide.Name = "lblSide";
            this.lblSide.Size = new System.Drawing.Size(70, 25);
            this.lblSide.TabIndex = 18;
            this.lblSide.Text = "Bought";
            // 
            // lblInstrument
            // 
            this.lblInstrument.BackColor = System.Drawing.Color.Transparent;
            this.lblInstrument.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstrument.Location = new System.Drawing.Point(36, 6);
            this.lblInstrument.Name = "lblInstrument";
            this.lblInstrument.Size = new System.Drawing.Size(349, 25);
            this.lblInstrument.TabIndex = 17;
            this.lblInstrument.Text = "Instrument";
            // 
            // lblISIN
            // 
            this.lblISIN.AutoSize = true;
            this.lblISIN.BackColor = System.Drawing.Color.Transparent;
            this.lblISIN.Location = new System.Drawing.Point(37, 35);
            this.lblISIN.Name = "lblISIN";
            this.lblISIN.Size = new System.Drawing.Size(28, 13);
            this.lblISIN.TabIndex = 16;
            this.lblISIN.Text = "ISIN";
            // 
            // pnlTotals
            // 
            this.pnlTotals.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTotals.Controls.Add(this.pnlAmount);
            this.pnlTotals.Controls.Add(this.panel2);
            this.pnlTotals.Controls.Add(this.lblPrice);
            this.pnlTotals.Controls.Add(this.lblQuantity);
            this.pnlTotals.Location = new System.Drawing.Point(0, 172);
            this.pnlTotals.Name = "pnlTotals";
            this.pnlTotals.Size = new System.Drawing.Size(681, 77);
            this.pnlTotals.TabIndex = 23;
            // 
            // pnlAmount
            // 
            this.pnlAmount.BackColor = System.Drawing.Color.Transparent;
            this.pnlAmount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlAmount.Controls.Add(this.lblAmount);
            this.pnlAmount.Location = new System.Drawing.Point(480, 0);
            this.pnlAmount.Name = "pnlAmount";
            this.pnlAmount.Size = new System.Drawing.Size(200, 37);
            this.pnlAmount.TabIndex = 26;
            // 
            // lblAmount
            // 
            this.lblAmount.AutoSize = true;
            this.lblAmount.BackColor = System.Drawing.Color.Transparent;
            this.lblAmount.Location = new System.Drawing.Point(80, 9);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Size = new System.Drawing.Size(43, 13);
            this.lblAmount.TabIndex = 23;
            this.lblAmount.Text = "Amount";
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.pnlAmountValue);
            this.panel2.Controls.Add(this.lblPriceValue);
            this.panel2.Controls.Add(this.lblQuantityValue);
            this.panel2.Location = new System.Drawing.Point(-1, 37);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(681, 39);
            this.panel2.TabIndex = 25;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.Panel2Paint);
            // 
            // pnlAmountValue
            // 
            this.pnlAmountValue.BackColor = System.Drawing.Color.Transparent;
            this.pnlAmountValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlAmountValue.Controls.Add(this.lblTradeAmountValue);
            this.pnlAmountValue.Controls.Add(this.lblAmountValue);
            this.pnlAmountValue.Location = new System.Drawing.Point(480, 0);
            this.pnlAmountValue.Name = "pnlAmountValue";
            this.pnlAmountValue.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.pnlAmountValue.Size = new System.Drawing.Size(200, 39);
            this.pnlAmountValue.TabIndex = 27;
            // 
            // lblTradeAmountValue
            // 
            this.lblTradeAmountValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTradeAmountValue.ForeColor = System.Drawing.Color.DarkGray;
            this.lblTradeAmountValue.Location = new System.Drawing.Point(40, 20);
            this.lblTradeAmountValue.Name = "lblTradeAmountValue";
            this.lblTradeAmountValue.Size = new System.Drawing.Size(150, 12);
            this.lblTradeAmountValue.TabIndex = 20;
            this.lblTradeAmountValue.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // lblAmountValue
            // 
            this.lblAmountValue.BackColor = System.Drawing.Color.Transparent;
            this.lblAmountValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAmountValue.Location = new System.Drawing.Point(40, 9);
            this.lblAmountValue.Name = "lblAmountValue";
            this.lblAmountValue.Size = new System.Drawing.Size(150, 12);
            this.lblAmountValue.TabIndex = 19;
            this.lblAmountValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblPriceValue
            // 
            this.lblPriceValue.AutoSize = true;
            this.lblPriceValue.BackColor = System.Drawing.Color.Transparent;
            this.lblPriceValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPriceValue.Location = new System.Drawing.Point(366, 13);
            this.lblPriceValue.Name = "lblPriceValue";
            this.lblPriceValue.Size = new System.Drawing.Size(0, 13);
            this.lblPriceValue.TabIndex = 18;
            // 
            // lblQuantityValue
            // 
            this.lblQuantityValue.AutoSize = true;
            this.lblQuantityValue.BackColor = System.Drawing.Color.Transparent;
            this.lblQuantityValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuantityValue.Location = new System.Drawing.Point(224, 13);
            this.lblQuantityValue.Name = "lblQuantityValue";
            this.lblQuantityValue.Size = new System.Drawing.Size(0, 13);
            this.lblQuantityValue.TabIndex = 20;
            // 
            // lblPrice
            // 
            this.lblPrice.AutoSize = true;
            this.lblPrice.BackColor = System.Drawing.Color.Transparent;
            this.lblPrice.Location = new System.Drawing.Point(366, 8);
            this.lblPrice.Name = "lblPrice";
            this.lblPrice.Size = new System.Drawing.Size(31, 13);
            this.lblPrice.TabIndex = 24;
            this.lblPrice.Text = "Price";
            // 
            // lblQuantity
            // 
            this.lblQuantity.AutoSize = true;
            this.lblQuantity.BackColor = System.Drawing.Color.Transparent;
            this.lblQuantity.Location = new System.Drawing.Point(224, 8);
            this.lblQuantity.Name = "lblQuantity";
            this.lblQuantity.Size = new System.Drawing.Size(46, 13);
            this.lblQuantity.TabIndex = 22;
            this.lblQuantity.Text = "Quantity";
            // 
            // flowPnlCash
            // 
            this.flowPnlCash.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.flowPnlCash.AutoScroll = true;
            this.flowPnlCash.AutoSize = true;
            this.flowPnlCash.BackColor = System.Drawing.Color.Transparent;
            this.flowPnlCash.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowPnlCash.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowPnlCash.Location = new System.Drawing.Point(0, 247);
            this.flowPnlCash.Margin = new System.Windows.Forms.Padding(0);
            this.flowPnlCash.Name = "flowPnlCash";
            this.flowPnlCash.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.flowPnlCash.Size = new System.Drawing.Size(681, 2);
            this.flowPnlCash.TabIndex = 24;
            this.flowPnlCash.Paint += new System.Windows.Forms.PaintEventHandler(this.FlowPnlCashPaint);
            // 
            // pnlFooter
            // 
            this.pnlFooter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlFooter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlFooter.Controls.Add(this.panel1);
            this.pnlFooter.Controls.Add(this.lblTotal);
            this.pnlFooter.Location = new System.Drawing.Point(0, 245);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(681, 50);
            this.pnlFooter.TabIndex = 25;
            this.pnlFooter.Paint += new System.Windows.Forms.PaintEventHandler(this.PnlFooterPaint);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lblTotalValue);
            this.panel1.Location = new System.Drawing.Point(480, 0);
            this.panel1.Name = "panel1";
            this.panel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.panel1.Size = new System.Drawing.Size(200, 52);
            this.panel1.TabIndex = 27;
            // 
            // lblTotalValue
            // 
            this.lblTotalValue.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblTotalValue.BackColor = System.Drawing.Color.Transparent;
            this.lblTotalValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalValue.Location = new System.Drawing.Point(40, 20);
            this.lblTotalValue.Name = "lblTotalValue";
            this.lblTotalValue.Size = new System.Drawing.Size(150, 13);
            this.lblTotalValue.TabIndex = 1;
            this.lblTotalValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTotal
            // 
            this.lblTotal.AutoSize = true;
            this.lblTotal.BackColor = System.Drawing.Color.Transparent;
            this.lblTotal.Location = new System.Drawing.Point(440, 21);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(34, 13);
            this.lblTotal.TabIndex = 0;
            this.lblTotal.Text = "Total:";
            // 
            // TradeDetailsMainCtl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.flowPnlCash);
            this.Controls.Add(this.pnlTotals);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlFooter);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "TradeDetailsMainCtl";
            this.Size = new System.Drawing.Size(681, 298);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlTotals.ResumeLayout(false);
            this.pnlTotals.PerformLayout();
            this.pnlAmount.ResumeLayout(false);
            this.pnlAmount.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.pnlAmountValue.ResumeLayout(false);
            this.pnlFooter.ResumeLayout(false);
            this.pnlFooter.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
