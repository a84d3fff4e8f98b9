// Stand-in for the common controls library's AccountListCtl: picks one of the logged-in
// session's accounts (MainSessionView.Accounts) or takes a typed account id.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using L2.Business.Rest.Session;
using L2.Business.Rest.Utils;

namespace L2.CommonControls
{
    /// <summary>
    /// Raised when the user picks another account; <paramref name="switchTokenError"/> is true,
    /// with a message, when the session may not switch to it.
    /// </summary>
    public delegate void AccountChangedHandler(bool switchTokenError, string message);

    /// <summary>
    /// An "Account" label over a combo listing the session's accounts by id. With several
    /// accounts the user may also type an id; with one account that account is always selected.
    /// </summary>
    public class AccountListCtl : UserControl
    {
        private readonly Label _label;
        private readonly ComboBox _combo;
        private string _pickedAccountId;

        public event AccountChangedHandler AccountChanged;

        public AccountListCtl()
        {
            _label = new Label { Text = "Account:", AutoSize = true, BackColor = Color.Transparent, ForeColor = Color.White };
            _combo = new ComboBox { Name = "cboAccount" };
            _combo.SelectionChangeCommitted += (sender, e) => OnPicked(_combo.SelectedItem as AccountDetails);
            _combo.Validated += (sender, e) => OnPicked(SelectedItem);
            _combo.DropDown += (sender, e) => LoadAccounts();
            Controls.Add(_label);
            Controls.Add(_combo);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            LoadAccounts();
        }

        /// <summary>The listed account whose id is in the combo, or null.</summary>
        public AccountDetails SelectedItem
        {
            get => Find(_combo.Text);
            set
            {
                var match = value == null ? null : Find(value.accountId);
                if (match != null)
                {
                    _combo.SelectedItem = match;
                }
                else if (!IsSingleAccount)
                {
                    _combo.SelectedIndex = -1;
                    _combo.Text = value?.accountId ?? string.Empty;
                }
                _pickedAccountId = SelectedItem?.accountId;
            }
        }

        /// <summary>Id of <see cref="SelectedItem"/>, or empty.</summary>
        public string SelectedAccount => SelectedItem?.accountId ?? string.Empty;

        /// <summary>Text typed by the user that matches no listed account, or empty.</summary>
        public string SelectedText => SelectedItem == null ? _combo.Text.Trim() : string.Empty;

        public bool IsSingleAccount => _combo.Items.Count == 1;

        public bool ShowLabel
        {
            get => _label.Visible;
            set
            {
                _label.Visible = value;
                PerformLayout();
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            _label.Location = new Point(3, 3);
            _combo.Location = new Point(3, _label.Visible ? _label.Bottom + 3 : 3);
            _combo.Width = Math.Max(20, Width - 6);
        }

        /// <summary>
        /// Fills the list from the session, keeping the current choice, when the session's
        /// accounts differ from those listed.
        /// </summary>
        private void LoadAccounts()
        {
            var accounts = MainSessionView.Accounts ?? Enumerable.Empty<AccountDetails>().ToList();
            if (_combo.Items.Cast<AccountDetails>().SequenceEqual(accounts))
                return;
            var current = SelectedItem?.accountId ?? _combo.Text;
            _combo.Items.Clear();
            _combo.Items.AddRange(accounts.Cast<object>().ToArray());
            _combo.DropDownStyle = accounts.Count == 1 ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            if (accounts.Count == 1)
                _combo.SelectedIndex = 0;
            else
                SelectedItem = string.IsNullOrEmpty(current) ? null : new AccountDetails { accountId = current };
            _pickedAccountId = SelectedItem?.accountId;
        }

        private AccountDetails Find(string accountId)
        {
            var id = accountId?.Trim();
            return string.IsNullOrEmpty(id)
                ? null
                : _combo.Items.Cast<AccountDetails>().FirstOrDefault(a => string.Equals(a.accountId, id, StringComparison.OrdinalIgnoreCase));
        }

        private void OnPicked(AccountDetails account)
        {
            if (account == null || account.accountId == _pickedAccountId)
                return;
            _pickedAccountId = account.accountId;
            AccountChanged?.Invoke(!account.canSwitchTo,
                account.canSwitchTo ? string.Empty : string.Format("You cannot switch to account {0}.", account.accountId));
        }
    }
}
