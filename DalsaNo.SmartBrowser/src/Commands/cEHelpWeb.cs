using DalsaNo.Revit.SmartBrowser;
using DalsaNo.Utilities.AppDomainUtils;

namespace DalsaNo.SmartBrowser.Commands
{
    /// <summary>The add-in's help on the web.</summary>
    public static class cEHelpWeb
    {
        /// <summary>The help address the component's settings name (empty when none).</summary>
        public static string GetHelpURL() => ConfigAppDomain.GetHelpAdress(CurrentComponent.Component);
    }
}
