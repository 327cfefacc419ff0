using System.Windows;
using DalsaNo.BimCore.AutoUpdater.Settings;
using DalsaNo.BimCore.Diagnostic.AppInfo;
using DalsaNo.BimCore.Licensing.Product;
using DalsaNo.Common;
using DalsaNo.Common.Extensions;
using DalsaNo.Common.IO;
using DalsaNo.Common.Portable;
using DalsaNo.CommonControls.UI.Progress;
using DalsaNo.CommonControls.Utils;
using DalsaNo.Repository.Abstractions;
using DalsaNo.Repository.Repositories;
using DalsaNo.Revit.Extentions.MessageHelpers;
using DalsaNo.Revit.SmartBrowser;
using DalsaNo.SmartBrowser.Common;
using DalsaNo.SmartBrowser.Common.Comparers;
using DalsaNo.SmartBrowser.DAL;
using DalsaNo.SmartBrowser.DAL.Abstractions;
using DalsaNo.SmartBrowser.DAL.Providers;
using DalsaNo.SmartBrowser.Menu;
using DalsaNo.SmartBrowser.Models;
using DalsaNo.SmartBrowser.Models.FamilyLibrary;
using DalsaNo.SmartBrowser.Models.Settings.UI;
using DalsaNo.SmartBrowser.Models.Trees;
using DalsaNo.SmartBrowser.UI;
using DalsaNo.Utilities;
using DalsaNo.Wpf.Extensions;
using Autodesk.Revit.UI;

namespace DalsaNo.SmartBrowser.Applications
{
    /// <summary>
    /// Static entry points for hosts that forward Revit startup and shutdown. It never sets
    /// InitializedFromRevitStartUp, so the menu built here never checks for an update.
    /// </summary>
    public class DockStartupShutDown
    {
        #region interface IExternalApplication
        /// <summary>
        /// Builds the ribbon panel and the dockable pane. If registering the pane fails, no buttons
        /// are added.
        /// </summary>
        public static void OnStartup(UIControlledApplication application)
        {
            CreateMenu.Create(application);
        }

        /// <summary>
        /// Nothing to release here; the template cleanup happens only in StartUp.OnShutdown.
        /// </summary>
        public static void OnShutdown(UIControlledApplication application)
        {
        }
        #endregion
    }
}
