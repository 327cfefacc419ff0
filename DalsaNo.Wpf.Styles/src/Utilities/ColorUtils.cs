using System.Windows.Media;

namespace DalsaNo.Wpf.Styles.Utilities
{
    /// <summary>
    /// Brushes for the theme values; each is frozen, so one brush can be shared by every theme and thread.
    /// </summary>
    public static class ColorUtils
    {
        public static SolidColorBrush SolidColorBrushFromColor(this Color color)
        {
            var brush = new SolidColorBrush(color);
            brush.Freeze();
            return brush;
        }

        /// <summary>
        /// Hex is "#RRGGBB" or "#AARRGGBB".
        /// </summary>
        public static SolidColorBrush SolidColorBrushFromHex(string hex)
        {
            return ((Color)ColorConverter.ConvertFromString(hex)).SolidColorBrushFromColor();
        }
    }
}
