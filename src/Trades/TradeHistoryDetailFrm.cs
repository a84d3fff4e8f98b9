/*
 * Shows the details of one historical trade in a fixed-size form and, when the session allows it,
 * lets the user reverse that trade. Initialise must run first: it stores the payload that the
 * reverse button later reads and passes it to the embedded details control. A reversal asks for
 * confirmation, then sends the request through a presenter. The result comes back through
 * OnSTPAdminResponse, which hands it to ShowResponse on the UI thread. The form's height follows
 * the details control whenever that control reports a size change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DealingRest.Controls;
using DealingRest.Properties;
using DealingRest.Utils;
using L2.Business.Rest.Session;
using L2.CommonControls;

namespace DealingRest.Trades
{
	public class TradeHistoryDetailFrm : Form, ITradeDetail
	{
	    public delegate void OnTradeReversedDlg();
        /// <summary>
        /// Raised only from ShowResponse, on the UI thread, after a successful reversal response.
        /// </summary>
        public event OnTradeReversedDlg OnTradeReversed;

		private int _detailsCtlLastHeight;
		/// <summary>
		/// Null until Initialise runs; the reverse handler reads the account, order and trade date
		/// from it.
		/// </summary>
		private TradeHistoryDetailsV2 _detailsPayload;

		public TradeHistoryDetailFrm()
		{
			InitializeComponent();
		    // Taken straight after the designer layout, this is the baseline for the first resize.
		    _detailsCtlLastHeight = tradeDetailsMainCtl1.Height;
            tradeDetailsMainCtl1.OnViewSizeChanged += tradeDetailsMainCtl1_OnViewSizeChanged;
		}

		private void tradeDetailsMainCtl1_OnViewSizeChanged()
		{
		    // Grows the form by however much the details control is now taller than at the last
		    // resize. For example, if the control goes from 298 to 350, the form gets 52 pixels
		    // taller; a later raise with no further growth leaves it as it is.
		    Size = new Size(Width, Height + (tradeDetailsMainCtl1.Height - _detailsCtlLastHeight));
		    _detailsCtlLastHeight = tradeDetailsMainCtl1.Height;
		}

		public void Initialise(TradeHistoryDetailsV2 details)
		{
		    _detailsPayload = details;
		    tradeDetailsMainCtl1.Initialise(details);
			
			// The designer starts the button hidden, and nothing hides it again once it is shown
			// here.
			if (MainSessionView.SessionState.CanCorrectTrade)
				btnReverseTrade.Visible = true;
        }

        #region BUTTON EVENTS

	    private void BtnReverseTradeClick(object sender, EventArgs e)
	    {
            // Clears the previous result before asking again.
            lblResponseText.Visible = false;
            if (PopupPanelHelper.ShowPopupPanel<TradeHistoryDetailFrm, ConfirmFrm>(this, "Please Confirm Trade reversal", Color.Crimson, new ConfirmFrm()) == DialogResult.OK)
            {
                if (btnReverseTrade != null)
                {
                    // Disabled while the request is pending so it cannot be sent twice; only a
                    // failed response enables it again.
                    btnReverseTrade.Enabled = false;

                    // Each confirmed click builds a new presenter around this form.
                    STPAdminPresenter presenter = new STPAdminPresenter(this);

                    presenter.ReverseTrade(_detailsPayload.AccountId, _detailsPayload.OrderId, _detailsPayload.TradeDate);

                    // Stays visible until ShowResponse hides it.
                    ImgLoading.Visible = true;
                }
            }
        }

        public void OnSTPAdminResponse(string message, bool success)
        {
            // Queues the update onto the form's UI thread without waiting, so the presenter may
            // call this from any thread. A form closed in the meantime has no handle and is left
            // alone.
            if (IsHandleCreated)
                BeginInvoke((MethodInvoker)(() => ShowResponse(message, success)));
        }

        private void ShowResponse(string message, bool success)
        {
            ImgLoading.Visible = false;

            if (lblResponseText != null)
            {
                lblResponseText.Visible = true;
                lblResponseText.ForeColor = success ? Color.LimeGreen : Color.Tomato;
                lblResponseText.Text = message;
            }

            // After a success the button stays disabled, so the same trade cannot be reversed
            // again from this form.
            if (!success)
            {
                btnReverseTrade.Enabled = true;
            }
            else
            {
                if (OnTradeReversed != null)
                    OnTradeReversed();
            }
        }

        private void BtnCloseClick(object sender, EventArgs e)
        {
   	        Close();
        }

        #endregion

        #region FORM/CONTROL MANAGEMENT

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

	    #endregion

        #region Form Designer generated code

        /// <summary>
        /// FixedSingle borders mean the user cannot resize the form; only the size-change handler
        /// grows it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TradeHistoryDetailFrm));
            this.lblResponseText = new System.Windows.Forms.Label();
            this.ImgLoading = new System.Windows.Forms.PictureBox();
            this.btnClose = new L2.CommonControls.GraphicsButton();
            this.btnReverseTrade = new L2.CommonControls.GraphicsButton();
            this.tradeDetailsMainCtl1 = new TradeDetailsMainCtl();
            this.sectionControlHeader = new DealingRest.Controls.TradeDetailsSectionCtl();
            ((System.ComponentModel.ISupportInitialize)(this.ImgLoading)).BeginInit();
            this.SuspendLayout();
            // 
            // lblResponseText
            // 
            this.lblResponseText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblResponseText.AutoSize = true;
            this.lblResponseText.BackColor = System.Drawing.Color.Transparent;
            this.lblResponseText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblResponseText.Location = new System.Drawing.Point(128, 330);
            this.lblResponseText.Name = "lblResponseText";
            this.lblResponseText.Size = new System.Drawing.Size(0, 15);
            this.lblResponseText.TabIndex = 13;
            this.lblResponseText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblResponseText.Visible = false;
            // 
            // ImgLoading
            // 
            this.ImgLoading.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ImgLoading.BackColor = System.Drawing.Color.Transparent;
            this.ImgLoading.Image = global::DealingRest.Properties.Resources.Loading;
            this.ImgLoading.Location = new System.Drawing.Point(316, 320);
            this.ImgLoading.Name = "ImgLoading";
            this.ImgLoading.Size = new System.Drawing.Size(63, 63);
            this.ImgLoading.TabIndex = 12;
            this.ImgLoading.TabStop = false;
            this.ImgLoading.Visible = false;
            // 
            // btnClose
            // 
            this.btnClose.AllowKeyboard = true;
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.Depressed = global::DealingRest.Properties.Resources.submit_button_silver_pressed;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnClose.Disabled = null;
            this.btnClose.DrawDropDownArrow = false;
            this.btnClose.DrawFocusRectangle = false;
            this.btnClose.ForeColor = System.Drawing.Color.Transparent;
            this.btnClose.Highlit = global::DealingRest.Properties.Resources.submit_button_silver_hover;
            this.btnClose.Icon = null;
            this.btnClose.LabelColor = System.Drawing.Color.White;
            this.btnClose.LabelFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.LabelText = "Close";
            this.btnClose.Location = new System.Drawing.Point(592, 337);
            this.btnClose.Name = "btnClose";
            this.btnClose.Normal = global::DealingRest.Properties.Resources.submit_button_silver_normal;
            this.btnClose.Size = new System.Drawing.Size(82, 25);
            this.btnClose.TabIndex = 14;
            this.btnClose.Click += new System.EventHandler(this.BtnCloseClick);
            // 
            // btnReverseTrade
            // 
            this.btnReverseTrade.AllowKeyboard = true;
            this.btnReverseTrade.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnReverseTrade.BackColor = System.Drawing.Color.Transparent;
            this.btnReverseTrade.Depressed = global::DealingRest.Properties.Resources.ProceedButtonRedUp_down;
            this.btnReverseTrade.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnReverseTrade.Disabled = null;
            this.btnReverseTrade.DrawDropDownArrow = false;
            this.btnReverseTrade.DrawFocusRectangle = false;
            this.btnReverseTrade.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReverseTrade.Highlit = global::DealingRest.Properties.Resources.ProceedButtonRedUp_lit;
            this.btnReverseTrade.Icon = null;
            this.btnReverseTrade.LabelColor = System.Drawing.Color.White;
            this.btnReverseTrade.LabelFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReverseTrade.LabelText = "Reverse Trade";
            this.btnReverseTrade.Location = new System.Drawing.Point(12, 337);
            this.btnReverseTrade.Name = "btnReverseTrade";
            this.btnReverseTrade.Normal = global::DealingRest.Properties.Resources.ProceedButtonRedUp_Unlit;
            this.btnReverseTrade.Size = new System.Drawing.Size(88, 25);
            this.btnReverseTrade.TabIndex = 7;
            this.btnReverseTrade.Visible = false;
            this.btnReverseTrade.Click += new System.EventHandler(this.BtnReverseTradeClick);
            // 
            // tradeDetailsMainCtl1
            // 
            this.tradeDetailsMainCtl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tradeDetailsMainCtl1.AutoSize = true;
            this.tradeDetailsMainCtl1.BackColor = System.Drawing.Color.Black;
            this.tradeDetailsMainCtl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tradeDetailsMainCtl1.ForeColor = System.Drawing.Color.White;
            this.tradeDetailsMainCtl1.Location = new System.Drawing.Point(2, 20);
            this.tradeDetailsMainCtl1.Name = "tradeDetailsMainCtl1";
            this.tradeDetailsMainCtl1.Size = new System.Drawing.Size(686, 298);
            this.tradeDetailsMainCtl1.TabIndex = 6;
            // 
            // sectionControlHeader
            // 
            this.sectionControlHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.sectionControlHeader.BackColor = System.Drawing.Color.Black;
            this.sectionControlHeader.BorderColor = System.Drawing.Color.Gray;
            this.sectionControlHeader.BordersToPaint = ((L2.CommonControls.BaseControl.EBorders)(((L2.CommonControls.BaseControl.EBorders.Top | L2.CommonControls.BaseControl.EBorders.Left) 
            | L2.CommonControls.BaseControl.EBorders.Right)));
            this.sectionControlHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sectionControlHeader.BorderThickness = ((uint)(0u));
            this.sectionControlHeader.ColourOfBottomHalf = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.sectionControlHeader.ColourOfTopHalfBottomGradient = System.Drawing.Color.FromArgb(((int)(((byte)(78)))), ((int)(((byte)(78)))), ((int)(((byte)(78)))));
            this.sectionControlHeader.ColourOfTopHalfTopGradient = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.sectionControlHeader.Enabled = false;
            this.sectionControlHeader.ExpandState = L2.CommonControls.SectionControl.State.Expanded;
            this.sectionControlHeader.ExpansionAllowed = false;
            this.sectionControlHeader.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sectionControlHeader.ForeColor = System.Drawing.Color.White;
            this.sectionControlHeader.HighlightEnabled = true;
            this.sectionControlHeader.Location = new System.Drawing.Point(2, 2);
            this.sectionControlHeader.Margin = new System.Windows.Forms.Padding(0);
            this.sectionControlHeader.Name = "sectionControlHeader";
            this.sectionControlHeader.ResetButtonVisible = false;
            this.sectionControlHeader.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.sectionControlHeader.ShowArrow = false;
            this.sectionControlHeader.Size = new System.Drawing.Size(681, 20);
            this.sectionControlHeader.SpecificBordersToPaint = ((L2.CommonControls.BaseControl.EBordersSpecific)(((L2.CommonControls.BaseControl.EBordersSpecific.TopLeftCorner | L2.CommonControls.BaseControl.EBordersSpecific.TopRightCorner) 
            | L2.CommonControls.BaseControl.EBordersSpecific.BottomLeftCorner)));
            this.sectionControlHeader.TabIndex = 2;
            this.sectionControlHeader.Title = "";
            this.sectionControlHeader.TitleCenter = "";
            this.sectionControlHeader.TitleCenterColor = System.Drawing.Color.White;
            this.sectionControlHeader.TitleColour = System.Drawing.Color.White;
            this.sectionControlHeader.TitleFont = new System.Drawing.Font("Arial", 8.75F, System.Drawing.FontStyle.Bold);
            this.sectionControlHeader.TitleImage = null;
            this.sectionControlHeader.TitleImagePlacement = L2.CommonControls.SectionControl.ETitleImagePlacement.Left;
            // 
            // sectionControlHeader.TitleRight
            // 
            this.sectionControlHeader.TitleRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sectionControlHeader.TitleRight.AutoSize = true;
            this.sectionControlHeader.TitleRight.BackColor = System.Drawing.Color.Transparent;
            this.sectionControlHeader.TitleRight.Location = new System.Drawing.Point(543, 3);
            this.sectionControlHeader.TitleRight.Name = "lblTitleRight";
            this.sectionControlHeader.TitleRight.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.sectionControlHeader.TitleRight.Size = new System.Drawing.Size(112, 14);
            this.sectionControlHeader.TitleRight.TabIndex = 5;
            this.sectionControlHeader.TitleRight.Text = "Northwind Brokerage Ltd";
            // 
            // TradeHistoryDetailFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(686, 383);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblResponseText);
            this.Controls.Add(this.ImgLoading);
            this.Controls.Add(this.btnReverseTrade);
            this.Controls.Add(this.tradeDetailsMainCtl1);
            this.Controls.Add(this.sectionControlHeader);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "TradeHistoryDetailFrm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Trade Details ";
            ((System.ComponentModel.ISupportInitialize)(this.ImgLoading)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

	    #endregion Form Designer generated code

        private DealingRest.Controls.TradeDetailsSectionCtl sectionControlHeader;
        private TradeDetailsMainCtl tradeDetailsMainCtl1;
        private L2.CommonControls.GraphicsButton btnReverseTrade;
        private System.Windows.Forms.PictureBox ImgLoading;
        private System.Windows.Forms.Label lblResponseText;
        private L2.CommonControls.GraphicsButton btnClose;

        /// <summary>
        /// Stays null unless the designer adds components, which is why Dispose checks it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

    }
}
