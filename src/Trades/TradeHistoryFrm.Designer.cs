using L2.CommonControls;

namespace DealingRest.Trades
{
    partial class TradeHistoryFrm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private SectionControl sectionControlSearch;
        private TradeHistorySearchCtl tradeHistorySearchCtl1;
        private SectionControlDownload sectionControlGrid;
        private TradeHistoryGridCtl tradeHistoryGridCtl1;
        private Controls.PagerButtons pager1;        
        private System.Windows.Forms.PictureBox ImgLoading;
        private Controls.RequestInfo requestInfoCtl;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TradeHistoryFrm));
            sectionControlSearch = new L2.CommonControls.SectionControl();
            sectionControlGrid = new L2.CommonControls.SectionControlDownload();
            ImgLoading = new System.Windows.Forms.PictureBox();
            requestInfoCtl = new Controls.RequestInfo();
            pager1 = new DealingRest.Controls.PagerButtons();
            tradeHistoryGridCtl1 = new TradeHistoryGridCtl();
            tradeHistorySearchCtl1 = new TradeHistorySearchCtl();
            ((System.ComponentModel.ISupportInitialize)(ImgLoading)).BeginInit();
            SuspendLayout();
            // 
            // sectionControlSearch
            // 
            sectionControlSearch.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            sectionControlSearch.BackColor = System.Drawing.Color.Black;
            sectionControlSearch.BorderColor = System.Drawing.Color.Gray;
            sectionControlSearch.BordersToPaint = L2.CommonControls.BaseControl.EBorders.eTop | L2.CommonControls.BaseControl.EBorders.eLeft | L2.CommonControls.BaseControl.EBorders.eRight;
            sectionControlSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            sectionControlSearch.BorderThickness = 0U;
            sectionControlSearch.ColourOfBottomHalf = System.Drawing.Color.FromArgb(((int)((byte)34)), ((int)((byte)34)), ((int)((byte)34)));
            sectionControlSearch.ColourOfTopHalfBottomGradient = System.Drawing.Color.FromArgb(((int)((byte)78)), ((int)((byte)78)), ((int)((byte)78)));
            sectionControlSearch.ColourOfTopHalfTopGradient = System.Drawing.Color.FromArgb(((int)((byte)34)), ((int)((byte)34)), ((int)((byte)34)));
            sectionControlSearch.Enabled = false;
            sectionControlSearch.ExpandState = L2.CommonControls.SectionControl.State.NoExpandOption;
            sectionControlSearch.ExpansionAllowed = false;
            sectionControlSearch.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            sectionControlSearch.ForeColor = System.Drawing.Color.White;
            sectionControlSearch.HighlightEnabled = true;
            sectionControlSearch.Location = new System.Drawing.Point(4, 4);
            sectionControlSearch.Margin = new System.Windows.Forms.Padding(0);
            sectionControlSearch.Name = "sectionControlSearch";
            sectionControlSearch.ResetButtonVisible = false;
            sectionControlSearch.ShowArrow = false;
            sectionControlSearch.Size = new System.Drawing.Size(976, 20);
            sectionControlSearch.SpecificBordersToPaint = L2.CommonControls.BaseControl.EBordersSpecific.eLeftSpecific | L2.CommonControls.BaseControl.EBordersSpecific.eTopSpecific | L2.CommonControls.BaseControl.EBordersSpecific.eRightSpecific;
            sectionControlSearch.TabIndex = 1;
            sectionControlSearch.Title = "Search";
            sectionControlSearch.TitleCenter = "";
            sectionControlSearch.TitleCenterColor = System.Drawing.Color.White;
            sectionControlSearch.TitleColour = System.Drawing.Color.White;
            sectionControlSearch.TitleFont = new System.Drawing.Font("Arial", 8.75F, System.Drawing.FontStyle.Bold);
            sectionControlSearch.TitleImage = null;
            sectionControlSearch.TitleImagePlacement = L2.CommonControls.SectionControl.ETitleImagePlacement.eLeftOfText;
            // 
            // sectionControlGrid
            // 
            sectionControlGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            sectionControlGrid.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            sectionControlGrid.BackColor = System.Drawing.Color.Black;
            sectionControlGrid.BorderColor = System.Drawing.Color.Gray;
            sectionControlGrid.BordersToPaint = L2.CommonControls.BaseControl.EBorders.eTop | L2.CommonControls.BaseControl.EBorders.eLeft | L2.CommonControls.BaseControl.EBorders.eRight;
            sectionControlGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            sectionControlGrid.BorderThickness = 0U;
            sectionControlGrid.ColourOfBottomHalf = System.Drawing.Color.FromArgb(((int)((byte)34)), ((int)((byte)34)), ((int)((byte)34)));
            sectionControlGrid.ColourOfTopHalfBottomGradient = System.Drawing.Color.FromArgb(((int)((byte)78)), ((int)((byte)78)), ((int)((byte)78)));
            sectionControlGrid.ColourOfTopHalfTopGradient = System.Drawing.Color.FromArgb(((int)((byte)34)), ((int)((byte)34)), ((int)((byte)34)));
            sectionControlGrid.ExpandState = L2.CommonControls.SectionControl.State.NoExpandOption;
            sectionControlGrid.ExpansionAllowed = false;
            sectionControlGrid.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            sectionControlGrid.ForeColor = System.Drawing.Color.White;
            sectionControlGrid.Grid = null;
            sectionControlGrid.HighlightEnabled = true;
            sectionControlGrid.Location = new System.Drawing.Point(4, 124);
            sectionControlGrid.Margin = new System.Windows.Forms.Padding(0);
            sectionControlGrid.Name = "sectionControlGrid";
            sectionControlGrid.ResetButtonVisible = false;
            sectionControlGrid.ShowArrow = false;
            sectionControlGrid.Size = new System.Drawing.Size(976, 20);
            sectionControlGrid.SpecificBordersToPaint = L2.CommonControls.BaseControl.EBordersSpecific.eLeftSpecific | L2.CommonControls.BaseControl.EBordersSpecific.eTopSpecific | L2.CommonControls.BaseControl.EBordersSpecific.eRightSpecific;
            sectionControlGrid.TabIndex = 3;
            sectionControlGrid.Title = "History";
            sectionControlGrid.TitleCenter = "";
            sectionControlGrid.TitleCenterColor = System.Drawing.Color.White;
            sectionControlGrid.TitleColour = System.Drawing.Color.White;
            sectionControlGrid.TitleFont = new System.Drawing.Font("Arial", 8.75F, System.Drawing.FontStyle.Bold);
            sectionControlGrid.TitleImage = null;
            sectionControlGrid.TitleImagePlacement = L2.CommonControls.SectionControl.ETitleImagePlacement.eLeftOfText;
            // 
            // ImgLoading
            // 
            ImgLoading.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            ImgLoading.BackColor = System.Drawing.Color.Transparent;
            ImgLoading.Image = DealingRest.Properties.Resources.Loading;
            ImgLoading.Location = new System.Drawing.Point(850, 572);
            ImgLoading.Name = "ImgLoading";
            ImgLoading.Size = new System.Drawing.Size(64, 63);
            ImgLoading.TabIndex = 11;
            ImgLoading.TabStop = false;
            ImgLoading.Visible = false;
            // 
            // requestInfoCtl
            // 
            requestInfoCtl.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            requestInfoCtl.BackColor = System.Drawing.Color.Black;
            requestInfoCtl.ForeColor = System.Drawing.Color.White;
            requestInfoCtl.Location = new System.Drawing.Point(275, 579);
            requestInfoCtl.Name = "requestInfoCtl";
            requestInfoCtl.Size = new System.Drawing.Size(528, 25);
            requestInfoCtl.TabIndex = 12;
            // 
            // pager1
            // 
            pager1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            pager1.BackColor = System.Drawing.Color.Black;
            pager1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pager1.Font = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            pager1.ForeColor = System.Drawing.Color.White;
            pager1.Location = new System.Drawing.Point(4, 572);
            pager1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            pager1.Name = "pager1";
            pager1.Pagination = null;
            pager1.Size = new System.Drawing.Size(252, 35);
            pager1.TabIndex = 5;
            // 
            // tradeHistoryGridCtl1
            // 
            tradeHistoryGridCtl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tradeHistoryGridCtl1.BackColor = System.Drawing.Color.Transparent;
            tradeHistoryGridCtl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            tradeHistoryGridCtl1.ForeColor = System.Drawing.Color.White;
            tradeHistoryGridCtl1.Location = new System.Drawing.Point(4, 143);
            tradeHistoryGridCtl1.Name = "tradeHistoryGridCtl1";
            tradeHistoryGridCtl1.Pager = null;
            tradeHistoryGridCtl1.Size = new System.Drawing.Size(976, 423);
            tradeHistoryGridCtl1.TabIndex = 4;
            tradeHistoryGridCtl1.OnColumnResized += tradeHistoryGridCtl1_OnColumnResized;
            tradeHistoryGridCtl1.Resize += TradeHistoryGridCtl1Resize;
            // 
            // tradeHistorySearchCtl1
            // 
            tradeHistorySearchCtl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tradeHistorySearchCtl1.BackColor = System.Drawing.Color.Transparent;
            tradeHistorySearchCtl1.BackgroundImage = (System.Drawing.Image)resources.GetObject("tradeHistorySearchCtl1.BackgroundImage");
            tradeHistorySearchCtl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            tradeHistorySearchCtl1.ForeColor = System.Drawing.Color.White;
            tradeHistorySearchCtl1.Location = new System.Drawing.Point(4, 24);
            tradeHistorySearchCtl1.Name = "tradeHistorySearchCtl1";
            tradeHistorySearchCtl1.Size = new System.Drawing.Size(976, 97);
            tradeHistorySearchCtl1.TabIndex = 2;
            // 
            // TradeHistoryFrm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.Black;
            ClientSize = new System.Drawing.Size(984, 636);
            Controls.Add(requestInfoCtl);
            Controls.Add(ImgLoading);
            Controls.Add(pager1);
            Controls.Add(tradeHistoryGridCtl1);
            Controls.Add(sectionControlGrid);
            Controls.Add(tradeHistorySearchCtl1);
            Controls.Add(sectionControlSearch);
            DoubleBuffered = true;
            ForeColor = System.Drawing.Color.White;
            MinimumSize = new System.Drawing.Size(600, 0);
            Name = "TradeHistoryFrm";
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            Text = DATA_ID;
            FormClosing += TradeHistoryFrmFormClosing;
            Load += TradeHistoryFrmLoad;
            ((System.ComponentModel.ISupportInitialize)(ImgLoading)).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
