// Stand-in for the launcher's general function library: shared drawing helpers and the registry
// of extra windows a plug-in opens.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace L2.GeneralFunctionLibrary
{
    /// <summary>
    /// Shared drawing helpers (singleton).
    /// </summary>
    public class GraphicsManager
    {
        private static readonly GraphicsManager _instance = new GraphicsManager();

        private GraphicsManager()
        {
        }

        public static GraphicsManager Instance => _instance;

        /// <summary>
        /// Fills <paramref name="bounds"/> with a gradient from <paramref name="startColour"/> to
        /// <paramref name="endColour"/>: top to bottom when <paramref name="vertical"/>, else left
        /// to right, turned by a further <paramref name="angle"/> degrees.
        /// </summary>
        public void RenderBackground(Graphics g, Rectangle bounds, Color startColour, Color endColour, float angle, bool vertical)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;
            // The brush is one pixel larger than the area so its wrapped first line never shows.
            var brushBounds = Rectangle.Inflate(bounds, 1, 1);
            using (var brush = new LinearGradientBrush(brushBounds, startColour, endColour, (vertical ? 90f : 0f) + angle))
            {
                g.FillRectangle(brush, bounds);
            }
        }

        /// <summary>
        /// Creates a solid pen; the caller owns it.
        /// </summary>
        public Pen CreatePen(Color colour, float width)
        {
            return new Pen(colour, width);
        }
    }

    /// <summary>
    /// Keeps the extra windows a plug-in opens (such as trade details) so they can all be closed
    /// with the plug-in.
    /// </summary>
    public static class WindowManager
    {
        private static readonly List<Form> _forms = new List<Form>();

        /// <summary>
        /// Keeps <paramref name="form"/> until it closes or <see cref="ClearAllForms"/> runs.
        /// </summary>
        public static void AddForm(Form form)
        {
            if (form == null)
                return;
            lock (_forms)
            {
                if (_forms.Contains(form))
                    return;
                _forms.Add(form);
            }
            form.FormClosed += (sender, e) => { lock (_forms) _forms.Remove(form); };
        }

        /// <summary>
        /// Closes every kept window, each on its own thread.
        /// </summary>
        public static void ClearAllForms()
        {
            Form[] forms;
            lock (_forms)
            {
                forms = _forms.ToArray();
                _forms.Clear();
            }
            foreach (var form in forms)
            {
                if (form.IsDisposed)
                    continue;
                if (form.InvokeRequired)
                    form.BeginInvoke((MethodInvoker)form.Close);
                else
                    form.Close();
            }
        }
    }
}
