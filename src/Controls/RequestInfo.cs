using System.Windows.Forms;

namespace DealingRest.Controls
{
    /// <summary>
    /// One line under the grid telling which account and dates the shown trades were asked for.
    /// </summary>
    public class RequestInfo : UserControl
    {
        public RequestInfo()
        {
            InitializeComponent();
        }

        public void UpdateRequestInfo(string account, string startDate, string endDate)
        {
            lblRequestInfo.Text = string.Format("Account: {0}    From: {1}    To: {2}", account, startDate, endDate);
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
        private Label lblRequestInfo;

        private void InitializeComponent()
        {
            this.lblRequestInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblRequestInfo
            // 
            this.lblRequestInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblRequestInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblRequestInfo.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRequestInfo.Name = "lblRequestInfo";
            this.lblRequestInfo.TabIndex = 0;
            this.lblRequestInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RequestInfo
            // 
            this.Controls.Add(this.lblRequestInfo);
            this.Name = "RequestInfo";
            this.Size = new System.Drawing.Size(528, 25);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
