using Prism.Events;

namespace DalsaNo.SmartBrowser.UI.ViewModels.Events
{
    /// <summary>
    /// Published when the browser pane is hidden or another pane takes the focus.
    /// </summary>
    public class SmartBrowserHideEvent : PubSubEvent
    {
    }
}
