using System.Collections.Generic;

namespace DalsaNo.Wpf.Styles
{
    /// <summary>
    /// A set of theme values (brushes, thicknesses, sizes, fonts), each under its ThemeResourceKey.
    /// </summary>
    internal interface IThemeResources
    {
        Dictionary<ThemeResourceKey, object> ThemeResourceValues { get; set; }
    }
}
