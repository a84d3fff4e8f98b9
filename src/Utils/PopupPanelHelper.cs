using System.Drawing;
using System.Windows.Forms;
using DealingRest.Controls;

namespace DealingRest.Utils
{
    public static class PopupPanelHelper
    {
        /// <summary>
        /// Sets the panel's message, border colour and centre-on-parent position, then shows it
        /// modally over ctrl's form and returns the button the user closed it with.
        /// </summary>
        public static DialogResult ShowPopupPanel<T, TK>(T ctrl,
            string message, Color borderColor, TK panelType)
            where T : Control
            where TK : Form, IPanel, new()
        {
            panelType.LabelText.Text = message;
            panelType.StartPosition = FormStartPosition.CenterParent;
            panelType.BorderColor = borderColor;

            // Shown modally over the form that holds ctrl.
            return panelType.ShowDialog(ctrl.FindForm());
        }
    }
}
