using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DealingRest.Controls
{
    /// <summary>
    /// A dotted leader line, drawn along the bottom of the control in its colour, that leads the
    /// eye from a charge's description to its value. Its width can be changed after creation.
    /// </summary>
    public class SeperatorCtl : UserControl
    {
        private readonly Color _lineColor;

        public SeperatorCtl(Color lineColor, int width)
        {
            _lineColor = lineColor;
            InitializeComponent();
            Size = new Size(width, Height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var pen = new Pen(_lineColor) { DashStyle = DashStyle.Dot })
            {
                e.Graphics.DrawLine(pen, 0, Height - 3, Width, Height - 3);
            }
        }

        #region Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SeperatorCtl
            // 
            this.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.BackColor = System.Drawing.Color.Transparent;
            this.DoubleBuffered = true;
            this.Name = "SeperatorCtl";
            this.ResizeRedraw = true;
            this.Size = new System.Drawing.Size(100, 15);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
