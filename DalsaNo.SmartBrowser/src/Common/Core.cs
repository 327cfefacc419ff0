using System;
using System.Globalization;
using System.IO;
using Ac.Products;
using Autodesk.Revit.UI;
using DalsaNo.Revit.SmartBrowser;
using DalsaNo.Utilities.AppDomainUtils;

namespace DalsaNo.SmartBrowser.Common
{
    /// <summary>
    /// The add-in's edition and the application information it shares through the app domain, both
    /// read from the installed package's settings (Package.xml).
    /// </summary>
    public static class Core
    {
        private static SmartBrowserType? _version;

        /// <summary>
        /// The edition named by the component's "Edition" setting; the free edition when it names none.
        /// </summary>
        public static SmartBrowserType SmartBrowserVersion =>
            _version ??= Enum.TryParse(CurrentComponent.Component.Parameters.GetValue("Edition"), out SmartBrowserType version)
                ? version : SmartBrowserType.SmartBrowserFree;

        /// <summary>
        /// Stores the component's name, display name, version, help address and library file for the
        /// add-in's libraries, and the user interface language for its strings; sets whether loaded
        /// families are logged.
        /// </summary>
        public static void SetAppInfoAndLocalization(UIControlledApplication application)
        {
            Component component = CurrentComponent.Component;
            Package package = CurrentPackage.Package;
            ConfigAppDomain.SetComponentName(component.Definition.Id);
            ConfigAppDomain.SetComponentDisplayName(component.DisplayName);
            ConfigAppDomain.SetDisplayVersion(package.Definition.VersionMajor + "." + package.VersionMinor + "." + package.VersionBuild);
            ConfigAppDomain.SetDesiredLanguage(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
            ConfigAppDomain.SetValue(component.Parameters.GetValue("AppGuid") + "HelpUrl", component.Parameters.GetValue("HelpUrl"));

            bool.TryParse(component.Parameters.GetValue("OnFamilyLoadWriteToLog"), out Revit.SmartBrowser.Applications.StartUp.OnFamilyLoadWriteToLog);

            string library = component.Parameters.GetValue("LibraryFile");
            if (!string.IsNullOrWhiteSpace(library))
                ConfigAppDomain.SetComponentLibaryPath(Path.Combine(CurrentPackage.InstalledPackage.InstallFolder, library));
        }
    }
}
