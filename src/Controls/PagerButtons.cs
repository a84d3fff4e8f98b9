using System.Windows.Forms;

namespace DealingRest.Controls
{
    /// <summary>
    /// Pager with First, Prev, Next and Last links around a "Page x of y" label. Each link is only
    /// enabled when it leads to another page of the pagination.
    /// </summary>
    public class PagerButtons : PagerBase
    {
        public PagerButtons()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the pagination's page and count and enables the moves that stay within them.
        /// </summary>
        protected override void InitialiseControls()
        {
            var page = _pagination.Page;
            var pageCount = _pagination.PageCount;
            lblPage.Text = string.Format("Page {0} of {1}", page, pageCount);
            lnkFirst.Enabled = lnkPrev.Enabled = page > 1;
            lnkNext.Enabled = lnkLast.Enabled = page < pageCount;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        private System.ComponentModel.IContainer components = null;
        private LinkLabel lnkFirst;
        private LinkLabel lnkPrev;
        private Label lblPage;
        private LinkLabel lnkNext;
        private LinkLabel lnkLast;

        private void InitializeComponent()
        {
            this.lnkFirst = new System.Windows.Forms.LinkLabel();
            this.lnkPrev = new System.Windows.Forms.LinkLabel();
            this.lblPage = new System.Windows.Forms.Label();
            this.lnkNext = new System.Windows.Forms.LinkLabel();
            this.lnkLast = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // lnkFirst
            // 
            this.lnkFirst.ActiveLinkColor = System.Drawing.Color.Silver;
            this.lnkFirst.DisabledLinkColor = System.Drawing.Color.DimGray;
            this.lnkFirst.Enabled = false;
            this.lnkFirst.LinkColor = System.Drawing.Color.White;
            this.lnkFirst.Location = new System.Drawing.Point(3, 9);
            this.lnkFirst.Name = "lnkFirst";
            this.lnkFirst.Size = new System.Drawing.Size(32, 15);
            this.lnkFirst.TabIndex = 0;
            this.lnkFirst.TabStop = true;
            this.lnkFirst.Text = "First";
            this.lnkFirst.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.MoveFirstLinkClicked);
            // 
            // lnkPrev
            // 
            this.lnkPrev.ActiveLinkColor = System.Drawing.Color.Silver;
            this.lnkPrev.DisabledLinkColor = System.Drawing.Color.DimGray;
            this.lnkPrev.Enabled = false;
            this.lnkPrev.LinkColor = System.Drawing.Color.White;
            this.lnkPrev.Location = new System.Drawing.Point(37, 9);
            this.lnkPrev.Name = "lnkPrev";
            this.lnkPrev.Size = new System.Drawing.Size(32, 15);
            this.lnkPrev.TabIndex = 1;
            this.lnkPrev.TabStop = true;
            this.lnkPrev.Text = "Prev";
            this.lnkPrev.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.MovePrevLinkClicked);
            // 
            // lblPage
            // 
            this.lblPage.Location = new System.Drawing.Point(71, 9);
            this.lblPage.Name = "lblPage";
            this.lblPage.Size = new System.Drawing.Size(106, 15);
            this.lblPage.TabIndex = 2;
            this.lblPage.Text = "Page 1 of 1";
            this.lblPage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lnkNext
            // 
            this.lnkNext.ActiveLinkColor = System.Drawing.Color.Silver;
            this.lnkNext.DisabledLinkColor = System.Drawing.Color.DimGray;
            this.lnkNext.Enabled = false;
            this.lnkNext.LinkColor = System.Drawing.Color.White;
            this.lnkNext.Location = new System.Drawing.Point(179, 9);
            this.lnkNext.Name = "lnkNext";
            this.lnkNext.Size = new System.Drawing.Size(32, 15);
            this.lnkNext.TabIndex = 3;
            this.lnkNext.TabStop = true;
            this.lnkNext.Text = "Next";
            this.lnkNext.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.MoveNextLinkClicked);
            // 
            // lnkLast
            // 
            this.lnkLast.ActiveLinkColor = System.Drawing.Color.Silver;
            this.lnkLast.DisabledLinkColor = System.Drawing.Color.DimGray;
            this.lnkLast.Enabled = false;
            this.lnkLast.LinkColor = System.Drawing.Color.White;
            this.lnkLast.Location = new System.Drawing.Point(213, 9);
            this.lnkLast.Name = "lnkLast";
            this.lnkLast.Size = new System.Drawing.Size(32, 15);
            this.lnkLast.TabIndex = 4;
            this.lnkLast.TabStop = true;
            this.lnkLast.Text = "Last";
            this.lnkLast.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.MoveLastLinkClicked);
            // 
            // PagerButtons
            // 
            this.Controls.Add(this.lnkFirst);
            this.Controls.Add(this.lnkPrev);
            this.Controls.Add(this.lblPage);
            this.Controls.Add(this.lnkNext);
            this.Controls.Add(this.lnkLast);
            this.Name = "PagerButtons";
            this.Size = new System.Drawing.Size(252, 35);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
