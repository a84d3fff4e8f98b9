// Stand-in for the common controls library's SnapableForm: the base form of the launcher's windows.
using System.Windows.Forms;

namespace L2.CommonControls
{
    /// <summary>
    /// Base form of the plug-in windows.
    /// </summary>
    public class SnapableForm : Form
    {
    }
}
