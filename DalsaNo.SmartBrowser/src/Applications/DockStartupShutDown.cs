/*
 * Static startup and shutdown hooks that build the ribbon menu and dockable pane through
 * CreateMenu; the shutdown hook does nothing.
 */
using System.Windows;
using DalsaNo.Common;
using DalsaNo.CommonControls.UI.Progress;
using DalsaNo.Repository.Repositories;
using DalsaNo.Revit.SmartBrowser;
using DalsaNo.SmartBrowser.Common;
using DalsaNo.SmartBrowser.Menu;
using DalsaNo.SmartBrowser.Models;
using DalsaNo.SmartBrowser.Models.FamilyLibrary;
using DalsaNo.SmartBrowser.UI;
using DalsaNo.Utilities;
using DalsaNo.Wpf.Extensions;
using Autodesk.Revit.UI;

namespace DalsaNo.SmartBrowser.Applications
{
    public class DockStartupShutDown
    {
        #region interface IExternalApplication
        public static void OnStartup(UIControlledApplication application)
        {
            // This leaves CreateMenu.InitializedFromRevitStartUp as it is, so Create runs the
            // update check only if that flag was already set.
            CreateMenu.Create(application);
        }

        public static void OnShutdown(UIControlledApplication application)
        {
        }
        #endregion
    }
}
