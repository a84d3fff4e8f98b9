/*
 * Provides the shared paging logic for pager controls. Assigning Pagination stores it and runs the
 * InitialiseControls hook on the UI thread. The four navigation handlers act only when
 * OnPageChanged has a subscriber. Each one disables the control, writes the new page number into
 * both the Pagination and the request model, and raises OnPageChanged. UpdateRequestModel must run
 * before any handler fires, because the handlers write to _requestModel.
 */
using System;
using System.Windows.Forms;
using DealingRest.Trades;

namespace DealingRest.Controls
{
    public class PagerBase : UserControl, IPager
    {
        public delegate void OnPageChangedDlg();

        public event OnPageChangedDlg OnPageChanged;
    
        protected Pagination _pagination;
        protected TradesRequestModel _requestModel;
        public void UpdateRequestModel(TradesRequestModel requestModel)
        {
            _requestModel = requestModel;
        }
        public virtual Pagination Pagination
        {
            get { return _pagination; }
            set
            {
                _pagination = value;
                if (null != _pagination)
                {
                    if(InvokeRequired)
                    {
                        // BeginInvoke queues the call on the UI thread and does not wait, so the
                        // setter can return before the controls are refreshed.
                        BeginInvoke((MethodInvoker) delegate { this.InitialiseControls(); });
                    }
                    else
                    {
                        InitialiseControls();    
                    }
                }
            }
        }
        protected virtual void InitialiseControls()
        {

        }
        protected void MoveNextLinkClicked(object sender, EventArgs e)
        {
            if (null != OnPageChanged)
            {
                // The control stays disabled after the click; it is only enabled again through
                // Enabled, for example via IPager.Enabled.
                Enabled = false;
                // The compound assignment yields the new value, so a Pagination on page 3 leaves
                // both objects on page 4.
                _requestModel.Page = _pagination.Page += 1;
                OnPageChanged();
            }
        }
        protected void MoveLastLinkClicked(object sender, EventArgs e)
        {
            if (null != OnPageChanged)
            {
                Enabled = false;
                _requestModel.Page = _pagination.Page = _pagination.PageCount;
                OnPageChanged();
            }
        }
        protected void MovePrevLinkClicked(object sender, EventArgs e)
        {
            if (null != OnPageChanged)
            {
                Enabled = false;
                _requestModel.Page = _pagination.Page -= 1;
                OnPageChanged();
            }
        }
        protected void MoveFirstLinkClicked(object sender, EventArgs e)
        {
            if (null != OnPageChanged)
            {
                Enabled = false;
                _requestModel.Page = _pagination.Page = 1;
                OnPageChanged();
            }
        }
        protected virtual void OnMyPropertyChanged(EventArgs e)
        {
            // Copying the event into a local means a handler removed after the null check is not
            // invoked as null.
            OnPageChangedDlg handler = OnPageChanged;
            if (handler != null)
            {
                handler();
            }
        }

        #region IPager implementation
        /// <summary>
        /// This explicit implementation forwards to the base Control.Enabled.
        /// </summary>
        bool IPager.Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }
        #endregion
    }
}
