using System.Drawing;

namespace DalsaNo.SmartBrowser.Properties
{
    /// <summary>
    /// The ribbon's images. The art is not part of this source, so each is a blank (transparent)
    /// placeholder of its size.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap SB_32x32 => Blank(32);
        internal static Bitmap SB_Hiden_32x32 => Blank(32);
        internal static Bitmap SB_Project_32x32 => Blank(32);
        internal static Bitmap UpdateFamiliesin_Project32 => Blank(32);
        internal static Bitmap UpdateFamiliesin_Project16 => Blank(16);
        internal static Bitmap ModifyFamilies16 => Blank(16);
        internal static Bitmap Browser16 => Blank(16);
        internal static Bitmap RecommendedUpdate32 => Blank(32);

        private static Bitmap Blank(int size) => new Bitmap(size, size);
    }
}
