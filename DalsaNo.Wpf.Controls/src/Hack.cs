namespace DalsaNo.Wpf.Controls
{
    /// <summary>
    /// Created by the views' preload (PreloadHack) so this assembly is loaded before WPF markup
    /// names its types.
    /// </summary>
    public class Hack
    {
    }
}
