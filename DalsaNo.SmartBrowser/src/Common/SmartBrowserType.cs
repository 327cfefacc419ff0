namespace DalsaNo.SmartBrowser.Common
{
    /// <summary>
    /// The editions of the browser; the installed package's settings name one.
    /// </summary>
    public enum SmartBrowserType
    {
        SmartBrowserFree,
        SmartBrowserSimple,
        SmartBrowserPower,
        SmartBrowserPro,
        SmartBrowserDemo,
        SmartBrowserManager
    }
}
