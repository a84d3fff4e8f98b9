using System;
using System.Windows.Forms;
using L2.CommonControls;

namespace DealingRest
{
    partial class LoginFrm : SnapableForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private GroupBox grpLogin;
        private Button btnLogin;
        private TextBox txtUsername;
        private TextBox txtPassword;
        private Label lblUsername;
        private Label lblPwd;
        private TextBox txtURL;
        private Label lblURL;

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
            this.grpLogin = new System.Windows.Forms.GroupBox();
            this.btnLogin = new System.Windows.Forms.Button();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblUsername = new System.Windows.Forms.Label();
            this.lblPwd = new System.Windows.Forms.Label();
            this.txtURL = new System.Windows.Forms.TextBox();
            this.lblURL = new System.Windows.Forms.Label();
            this.grpResponse = new System.Windows.Forms.GroupBox();
            this.btnLogout = new System.Windows.Forms.Button();
            this.lblSSOToken = new System.Windows.Forms.Label();
            this.lblSSOtokenData = new System.Windows.Forms.Label();
            this.lblStatusData = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblResponse = new System.Windows.Forms.Label();
            this.txtResponse = new System.Windows.Forms.TextBox();
            this.cboRestURL = new System.Windows.Forms.ComboBox();
            this.grpTradeHistory = new System.Windows.Forms.GroupBox();
            this.txtTradeHistory = new System.Windows.Forms.TextBox();
            this.lblTrades = new System.Windows.Forms.Label();
            this.btnTrades = new System.Windows.Forms.Button();
            this.grpLogin.SuspendLayout();
            this.grpResponse.SuspendLayout();
            this.grpTradeHistory.SuspendLayout();
            this.SuspendLayout();
            //
            // grpLogin
            //
            this.grpLogin.BackColor = System.Drawing.Color.Transparent;
            this.grpLogin.Controls.Add(this.btnLogin);
            this.grpLogin.Controls.Add(this.txtUsername);
            this.grpLogin.Controls.Add(this.txtPassword);
            this.grpLogin.Controls.Add(this.lblUsername);
            this.grpLogin.Controls.Add(this.lblPwd);
            this.grpLogin.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpLogin.ForeColor = System.Drawing.Color.White;
            this.grpLogin.Location = new System.Drawing.Point(27, 51);
            this.grpLogin.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.grpLogin.Name = "grpLogin";
            this.grpLogin.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.grpLogin.Size = new System.Drawing.Size(231, 92);
            this.grpLogin.TabIndex = 22;
            this.grpLogin.TabStop = false;
            this.grpLogin.Text = "Login";
            //
            // btnLogin
            //
            this.btnLogin.ForeColor = System.Drawing.Color.Black;
            this.btnLogin.Location = new System.Drawing.Point(162, 58);
            this.btnLogin.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(62, 27);
            this.btnLogin.TabIndex = 5;
            this.btnLogin.Text = "Login";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.BtnLoginClick);
            //
            // txtUsername
            //
            this.txtUsername.Location = new System.Drawing.Point(73, 28);
            this.txtUsername.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(84, 20);
            this.txtUsername.TabIndex = 3;
            //
            // txtPassword
            //
            this.txtPassword.Location = new System.Drawing.Point(73, 58);
            this.txtPassword.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(84, 20);
            this.txtPassword.TabIndex = 4;
            //
            // lblUsername
            //
            this.lblUsername.AutoSize = true;
            this.lblUsername.Location = new System.Drawing.Point(8, 31);
            this.lblUsername.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(62, 14);
            this.lblUsername.TabIndex = 1;
            this.lblUsername.Text = "Username: ";
            //
            // lblPwd
            //
            this.lblPwd.AutoSize = true;
            this.lblPwd.Location = new System.Drawing.Point(7, 61);
            this.lblPwd.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblPwd.Name = "lblPwd";
            this.lblPwd.Size = new System.Drawing.Size(63, 14);
            this.lblPwd.TabIndex = 2;
            this.lblPwd.Text = "Password: ";
            //
            // txtURL
            //
            this.txtURL.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtURL.Location = new System.Drawing.Point(68, 22);
            this.txtURL.Name = "txtURL";
            this.txtURL.Size = new System.Drawing.Size(646, 20);
            this.txtURL.TabIndex = 24;
            //
            // lblURL
            //
            this.lblURL.AutoSize = true;
            this.lblURL.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblURL.Location = new System.Drawing.Point(24, 22);
            this.lblURL.Name = "lblURL";
            this.lblURL.Size = new System.Drawing.Size(30, 14);
            this.lblURL.TabIndex = 23;
            this.lblURL.Text = "URL:";
            //
            // grpResponse
            //
            this.grpResponse.Controls.Add(this.btnLogout);
            this.grpResponse.Controls.Add(this.lblSSOToken);
            this.grpResponse.Controls.Add(this.lblSSOtokenData);
            this.grpResponse.Controls.Add(this.lblStatusData);
            this.grpResponse.Controls.Add(this.lblStatus);
            this.grpResponse.Controls.Add(this.lblResponse);
            this.grpResponse.Controls.Add(this.txtResponse);
            this.grpResponse.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpResponse.ForeColor = System.Drawing.Color.White;
            this.grpResponse.Location = new System.Drawing.Point(28, 149);
            this.grpResponse.Name = "grpResponse";
            this.grpResponse.Size = new System.Drawing.Size(875, 444);
            this.grpResponse.TabIndex = 25;
            this.grpResponse.TabStop = false;
            this.grpResponse.Text = "Response";
            //
            // btnLogout
            //
            this.btnLogout.ForeColor = System.Drawing.Color.Black;
            this.btnLogout.Location = new System.Drawing.Point(791, 401);
            this.btnLogout.Name = "btnLogout";
            this.btnLogout.Size = new System.Drawing.Size(75, 23);
            this.btnLogout.TabIndex = 12;
            this.btnLogout.Text = "Logout";
            this.btnLogout.UseVisualStyleBackColor = true;
            this.btnLogout.Click += new System.EventHandler(this.btnLogout_Click);
            //
            // lblSSOToken
            //
            this.lblSSOToken.AutoSize = true;
            this.lblSSOToken.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSSOToken.Location = new System.Drawing.Point(158, 40);
            this.lblSSOToken.Name = "lblSSOToken";
            this.lblSSOToken.Size = new System.Drawing.Size(63, 14);
            this.lblSSOToken.TabIndex = 11;
            this.lblSSOToken.Text = "SSO Token:";
            //
            // lblSSOtokenData
            //
            this.lblSSOtokenData.AutoSize = true;
            this.lblSSOtokenData.BackColor = System.Drawing.Color.Transparent;
            this.lblSSOtokenData.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSSOtokenData.Location = new System.Drawing.Point(230, 40);
            this.lblSSOtokenData.Name = "lblSSOtokenData";
            this.lblSSOtokenData.Size = new System.Drawing.Size(0, 14);
            this.lblSSOtokenData.TabIndex = 10;
            //
            // lblStatusData
            //
            this.lblStatusData.AutoSize = true;
            this.lblStatusData.Location = new System.Drawing.Point(77, 40);
            this.lblStatusData.Name = "lblStatusData";
            this.lblStatusData.Size = new System.Drawing.Size(0, 14);
            this.lblStatusData.TabIndex = 9;
            //
            // lblStatus
            //
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.Location = new System.Drawing.Point(28, 40);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(41, 14);
            this.lblStatus.TabIndex = 8;
            this.lblStatus.Text = "Status:";
            //
            // lblResponse
            //
            this.lblResponse.AutoSize = true;
            this.lblResponse.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblResponse.Location = new System.Drawing.Point(37, 66);
            this.lblResponse.Name = "lblResponse";
            this.lblResponse.Size = new System.Drawing.Size(32, 14);
            this.lblResponse.TabIndex = 6;
            this.lblResponse.Text = "Data:";
            //
            // txtResponse
            //
            this.txtResponse.BackColor = System.Drawing.Color.Black;
            this.txtResponse.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtResponse.ForeColor = System.Drawing.Color.OrangeRed;
            this.txtResponse.Location = new System.Drawing.Point(80, 66);
            this.txtResponse.Multiline = true;
            this.txtResponse.Name = "txtResponse";
            this.txtResponse.ReadOnly = true;
            this.txtResponse.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtResponse.Size = new System.Drawing.Size(705, 358);
            this.txtResponse.TabIndex = 7;
            //
            // cboRestURL
            //
            this.cboRestURL.FormattingEnabled = true;
            this.cboRestURL.Location = new System.Drawing.Point(721, 20);
            this.cboRestURL.Name = "cboRestURL";
            this.cboRestURL.Size = new System.Drawing.Size(182, 23);
            this.cboRestURL.TabIndex = 26;
            this.cboRestURL.SelectedIndexChanged += new System.EventHandler(this.CboRestUrlSelectedIndexChanged);
            //
            // grpTradeHistory
            //
            this.grpTradeHistory.Controls.Add(this.btnTrades);
            this.grpTradeHistory.Controls.Add(this.lblTrades);
            this.grpTradeHistory.Controls.Add(this.txtTradeHistory);
            this.grpTradeHistory.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpTradeHistory.ForeColor = System.Drawing.Color.White;
            this.grpTradeHistory.Location = new System.Drawing.Point(28, 599);
            this.grpTradeHistory.Name = "grpTradeHistory";
            this.grpTradeHistory.Size = new System.Drawing.Size(875, 196);
            this.grpTradeHistory.TabIndex = 27;
            this.grpTradeHistory.TabStop = false;
            this.grpTradeHistory.Text = "Trade History";
            //
            // txtTradeHistory
            //
            this.txtTradeHistory.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTradeHistory.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.txtTradeHistory.Location = new System.Drawing.Point(80, 52);
            this.txtTradeHistory.Name = "txtTradeHistory";
            this.txtTradeHistory.Size = new System.Drawing.Size(705, 20);
            this.txtTradeHistory.TabIndex = 0;
            //
            // lblTrades
            //
            this.lblTrades.AutoSize = true;
            this.lblTrades.Location = new System.Drawing.Point(22, 52);
            this.lblTrades.Name = "lblTrades";
            this.lblTrades.Size = new System.Drawing.Size(47, 14);
            this.lblTrades.TabIndex = 1;
            this.lblTrades.Text = "Trades: ";
            //
            // btnTrades
            //
            this.btnTrades.ForeColor = System.Drawing.Color.Black;
            this.btnTrades.Location = new System.Drawing.Point(80, 23);
            this.btnTrades.Name = "btnTrades";
            this.btnTrades.Size = new System.Drawing.Size(75, 23);
            this.btnTrades.TabIndex = 2;
            this.btnTrades.Text = "Get Trades";
            this.btnTrades.UseVisualStyleBackColor = true;
            this.btnTrades.Click += new System.EventHandler(this.btnTrades_Click);
            //
            // LoginFrm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(5F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(919, 807);
            this.Controls.Add(this.grpTradeHistory);
            this.Controls.Add(this.cboRestURL);
            this.Controls.Add(this.grpResponse);
            this.Controls.Add(this.txtURL);
            this.Controls.Add(this.lblURL);
            this.Controls.Add(this.grpLogin);
            this.Font = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.White;
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.Name = "LoginFrm";
            this.Text = "Dealing Rest Login";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LoginFrmFormClosing);
            this.grpLogin.ResumeLayout(false);
            this.grpLogin.PerformLayout();
            this.grpResponse.ResumeLayout(false);
            this.grpResponse.PerformLayout();
            this.grpTradeHistory.ResumeLayout(false);
            this.grpTradeHistory.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private GroupBox grpResponse;
        private Label lblStatusData;
        private Label lblStatus;
        private Label lblResponse;
        private TextBox txtResponse;
        private Label lblSSOToken;
        private Label lblSSOtokenData;
        private Button btnLogout;
        private ComboBox cboRestURL;
        private GroupBox grpTradeHistory;
        private TextBox txtTradeHistory;
        private Button btnTrades;
        private Label lblTrades;
    }
}
