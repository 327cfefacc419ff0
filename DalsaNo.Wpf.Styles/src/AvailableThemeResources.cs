/*
 * Builds the set of theme resource collections: one shared common set plus one per theme type,
 * with Light and Dark each registered under its own key.
 */
using System.Collections.Generic;

namespace DalsaNo.Wpf.Styles
{
    internal class AvailableThemeResources
    {
        public IThemeResources CommonResources { get; set; }

        public Dictionary<ThemeType, IThemeResources> ThemesResources { get; set; } =
            new Dictionary<ThemeType, IThemeResources>();

        /// <summary>
        /// Each construction creates fresh theme objects; building the CommonTheme reloads its XAML
        /// dictionary and rewrites CommonTheme's public static spacing fields. Adding a second
        /// entry with an existing ThemeType key would throw.
        /// </summary>
        public AvailableThemeResources()
        {
            CommonResources = new CommonTheme();
            ThemesResources.Add(ThemeType.Light, new LightTheme());
            ThemesResources.Add(ThemeType.Dark, new DarkTheme());
        }
    }
}
