namespace DalsaNo.SmartBrowser.UI
{
    /// <summary>
    /// Created by the add-in's start so this assembly's view types are loaded before WPF markup
    /// names them.
    /// </summary>
    public class SmartBrowserUIHack
    {
    }
}
