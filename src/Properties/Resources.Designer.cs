namespace DealingRest.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx: the images the designers name (blank placeholders).
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    [System.Runtime.CompilerServices.CompilerGenerated]
    internal class Resources
    {
        private static System.Resources.ResourceManager _resourceManager;
        private static System.Globalization.CultureInfo _resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        /// The manager reading the embedded DealingRest.Properties.Resources.resources.
        /// </summary>
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                {
                    _resourceManager = new System.Resources.ResourceManager("DealingRest.Properties.Resources", typeof(Resources).Assembly);
                }
                return _resourceManager;
            }
        }

        /// <summary>
        /// The culture resources are looked up in; null means the current UI culture.
        /// </summary>
        internal static System.Globalization.CultureInfo Culture
        {
            get { return _resourceCulture; }
            set { _resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap Loading
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Loading", _resourceCulture); }
        }

        internal static System.Drawing.Bitmap submit_button_silver_normal
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("submit_button_silver_normal", _resourceCulture); }
        }

        internal static System.Drawing.Bitmap submit_button_silver_hover
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("submit_button_silver_hover", _resourceCulture); }
        }

        internal static System.Drawing.Bitmap submit_button_silver_pressed
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("submit_button_silver_pressed", _resourceCulture); }
        }

        internal static System.Drawing.Bitmap ProceedButtonRedUp_Unlit
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ProceedButtonRedUp_Unlit", _resourceCulture); }
        }

        internal static System.Drawing.Bitmap ProceedButtonRedUp_lit
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ProceedButtonRedUp_lit", _resourceCulture); }
        }

        internal static System.Drawing.Bitmap ProceedButtonRedUp_down
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ProceedButtonRedUp_down", _resourceCulture); }
        }
    }
}
