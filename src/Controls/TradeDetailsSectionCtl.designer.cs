namespace DealingRest.Controls
{
    public class TradeDetailsSectionCtl : L2.CommonControls.SectionControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public TradeDetailsSectionCtl()
        {
            InitializeComponent();
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.Description("Title label on right hand side")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        [System.ComponentModel.Browsable(true)]
        public System.Windows.Forms.Label TitleRight
        {
            get { return lblTitleRight; }
            set { lblTitleRight = value; }
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TradeDetailsSectionCtl));
            this.lblTitleRight = new System.Windows.Forms.Label();
            this.imgMain = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.imgMain)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitleRight
            // 
            this.lblTitleRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitleRight.AutoSize = true;
            this.lblTitleRight.BackColor = System.Drawing.Color.Transparent;
            this.lblTitleRight.Location = new System.Drawing.Point(97, 3);
            this.lblTitleRight.Name = "lblTitleRight";
            this.lblTitleRight.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblTitleRight.Size = new System.Drawing.Size(0, 14);
            this.lblTitleRight.TabIndex = 5;
            // 
            // imgMain
            // 
            this.imgMain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.imgMain.BackColor = System.Drawing.Color.Transparent;
            this.imgMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.imgMain.Image = ((System.Drawing.Image)(resources.GetObject("imgMain.Image")));
            this.imgMain.Location = new System.Drawing.Point(65, 0);
            this.imgMain.Name = "imgMain";
            this.imgMain.Size = new System.Drawing.Size(20, 22);
            this.imgMain.TabIndex = 6;
            this.imgMain.TabStop = false;
            // 
            // TradeDetailsSectionCtl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.imgMain);
            this.Controls.Add(this.lblTitleRight);
            this.Name = "TradeDetailsSectionCtl";
            this.ResetButtonVisible = true;
            this.Controls.SetChildIndex(this.lblTitleRight, 0);
            this.Controls.SetChildIndex(this.imgMain, 0);
            ((System.ComponentModel.ISupportInitialize)(this.imgMain)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lblTitleRight;
        private System.Windows.Forms.PictureBox imgMain;

    }
}
