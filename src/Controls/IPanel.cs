using System.Drawing;
using System.Windows.Forms;

namespace DealingRest.Controls
{
    /// <summary>
    /// A small popup form with a message label and a border colour, filled and shown by
    /// PopupPanelHelper.
    /// </summary>
    public interface IPanel
    {
        Label LabelText { get; }

        Color BorderColor { get; set; }
    }
}
