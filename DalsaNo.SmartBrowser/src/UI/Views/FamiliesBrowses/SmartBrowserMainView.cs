using Autodesk.Revit.UI;
using DalsaNo.SmartBrowser.BusinessLogic.SmartBrowserViewProviders;

namespace DalsaNo.SmartBrowser.UI.Views.FamiliesBrowses
{
    /// <summary>
    /// The browser pane: when the host registers it, it gets the families browser (WPF) over the
    /// provided view model as its content.
    /// </summary>
    public class SmartBrowserMainView : IDockablePaneProvider
    {
        private readonly SmartBrowserMainViewModelProvider _viewModelProvider;

        public SmartBrowserMainView(SmartBrowserMainViewModelProvider viewModelProvider)
        {
            _viewModelProvider = viewModelProvider;
        }

        public void SetupDockablePane(DockablePaneProviderData data)
        {
            data.FrameworkElement = new FamiliesBrowserView(_viewModelProvider.Provide());
            data.VisibleByDefault = false;
        }
    }
}
