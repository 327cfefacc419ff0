using System.Collections.Generic;
using System.Windows.Media;
using DalsaNo.Wpf.Styles.Utilities;

namespace DalsaNo.Wpf.Styles
{
    /// <summary>
    /// The dark palette: the light palette's keys, each colour with its lightness inverted and its
    /// hue and saturation kept (white backgrounds turn black, black text turns white). The
    /// parameter-state colours (Color_*) keep their light values, so states read the same in both themes.
    /// </summary>
    internal class DarkTheme : IThemeResources
    {
        public Dictionary<ThemeResourceKey, object> ThemeResourceValues { get; set; } = new Dictionary<ThemeResourceKey, object>();

        public DarkTheme()
        {
            foreach (var pair in new LightTheme().ThemeResourceValues)
            {
                var value = pair.Value;
                if (!pair.Key.ToString().StartsWith("Color_"))
                {
                    if (value is SolidColorBrush brush)
                        value = InvertLightness(brush.Color).SolidColorBrushFromColor();
                    else if (value is Color color)
                        value = InvertLightness(color);
                }

                ThemeResourceValues.Add(pair.Key, value);
            }
        }

        /// <summary>
        /// HSL lightness L becomes 1 - L with the same hue and saturation: every channel moves by
        /// 255 - max - min, e.g. (0, 143, 204) gives (51, 194, 255).
        /// </summary>
        private static Color InvertLightness(Color c)
        {
            int shift = 255 - System.Math.Max(c.R, System.Math.Max(c.G, c.B)) - System.Math.Min(c.R, System.Math.Min(c.G, c.B));
            return Color.FromArgb(c.A, (byte)(c.R + shift), (byte)(c.G + shift), (byte)(c.B + shift));
        }
    }
}
