using System.Drawing;

namespace Drarivan.ULF.LicenseManager.Properties
{
    /// <summary>
    /// The program's images. The product's icons are not part of the sources, so each one is a
    /// blank placeholder of its size.
    /// </summary>
    internal static class Resources
    {
        internal static Icon drarivan_logo_small_w_alpha
        {
            get { return Icon.FromHandle(new Bitmap(16, 16).GetHicon()); }
        }

        internal static Bitmap tick_circle
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap tick_white
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap cross
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap exclamation
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
