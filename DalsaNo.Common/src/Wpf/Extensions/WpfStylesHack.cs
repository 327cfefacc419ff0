namespace DalsaNo.Wpf.Extensions
{
    /// <summary>
    /// Created by the add-in's start and the views' preload so this assembly is loaded before WPF
    /// markup names its types.
    /// </summary>
    public class WpfStylesHack
    {
    }
}
