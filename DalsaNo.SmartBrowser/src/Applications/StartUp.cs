/*
 * Serves as the Revit external application. Startup closes any open DWF viewer form, marks the
 * menu as started by Revit, and builds the ribbon and dockable pane. Shutdown closes that form
 * again and removes the copied template file. Both hooks end by returning Result.Succeeded.
 */
using System.IO;
using System.Windows.Controls;
using System.Windows.Forms;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

using DalsaNo.Revit.SmartBrowser;
using DalsaNo.SmartBrowser.UI;
using DalsaNo.Utilities;

using DalsaNo.SmartBrowser.Common;
using DalsaNo.SmartBrowser.Menu;

namespace DalsaNo.SmartBrowser.Applications
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class StartUp : IExternalApplication
    {
        UIControlledApplication _application;

        # region IExternalApplication interface implementation

        public StartUp()
        {
        }

        public Result OnStartup(UIControlledApplication application)
        {
            _application = application;
            #region PL-5587
            // PL-5587 Hard crash if user have DWF model opened and opend Smart Browser                        
            DwfxViewerUtils.DWFViewerFormShutDown();
            #endregion

            // Must be set before Create, because Create checks for updates and adds the update
            // button only when this flag is true.
            CreateMenu.InitializedFromRevitStartUp = true;
            CreateMenu.Create(application);
            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            #region PL-5587
            // PL-5587 Hard crash if user have DWF model opened and opend Smart Browser              
            DwfxViewerUtils.DWFViewerFormShutDown();
            #endregion

            // The delete runs only when a file exists at the template path held in
            // SBGlobalConstants.
            if (InputOutputUtilities.FileExists(SBGlobalConstants.fullPathTemplateToCopy))
            {
                InputOutputUtilities.DeleteFile(SBGlobalConstants.fullPathTemplateToCopy);
            }
            return Result.Succeeded;
        }
        #endregion
    }
}
