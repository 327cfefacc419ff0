using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DalsaNo.Common.UI.RevitMenuItems;
using DalsaNo.SmartBrowser.Common;
using DalsaNo.SmartBrowser.UI.ViewModels.Events;
using Prism.Events;

namespace DalsaNo.SmartBrowser.Commands
{
    /// <summary>
    /// Shows the browser pane when it is hidden, else hides it. CreateMenu sets the pane's id and
    /// toggle button when it registers the pane.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class cSmartBrowserVisibilityToggle : IExternalCommand
    {
        public static Guid SmartBrowserDockPaneId;
        public static DockablePaneId SmartBrowserDockablePaneId;
        public static DockablePaneToggleButton SmartBrowserToggleButton;

        /// <summary>When the pane hides or loses the focus, the DWFx preview closes (PL-5587).</summary>
        public static void SetEvent(IEventAggregator eventAggregator)
        {
            eventAggregator.GetEvent<SmartBrowserHideEvent>().Subscribe(DwfxViewerUtils.DWFViewerFormShutDown);
        }

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            SmartBrowserToggleButton.Toggle(commandData.Application);
            return Result.Succeeded;
        }
    }
}
