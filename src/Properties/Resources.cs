/*
 * Serves the Options menu's images from the assembly's embedded resources through one shared
 * ResourceManager, created on first use. Each image property then asks that manager for its entry
 * by name.
 */
namespace InstantCSharp.Properties
{
    /// <summary>
    /// The images of Resources.resx (the Options menu icons), read through one ResourceManager.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Null until the ResourceManager getter first runs; all image properties share this one
        /// instance.
        /// </summary>
        private static System.Resources.ResourceManager _resourceManager;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The base name must match the embedded resource's name, or every lookup finds
                // nothing.
                if (_resourceManager == null)
                    _resourceManager = new System.Resources.ResourceManager("InstantCSharp.Properties.Resources", typeof(Resources).Assembly);
                return _resourceManager;
            }
        }

        /// <summary>
        /// Each access calls GetObject again; a missing key returns null, which the cast passes
        /// through without throwing.
        /// </summary>
        internal static System.Drawing.Bitmap FormattingPng { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("FormattingPng"); } }
        internal static System.Drawing.Bitmap StringReplacementsPng { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("StringReplacementsPng"); } }
        internal static System.Drawing.Bitmap MessagesPng { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("MessagesPng"); } }
        internal static System.Drawing.Bitmap FileEncodingPng { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("FileEncodingPng"); } }
        internal static System.Drawing.Bitmap ProjectConversionGroupsPng { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ProjectConversionGroupsPng"); } }
        internal static System.Drawing.Bitmap MiscellaneousOptionsPng { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("MiscellaneousOptionsPng"); } }
    }
}
