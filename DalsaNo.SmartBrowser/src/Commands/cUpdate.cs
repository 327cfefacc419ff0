using Ac.Gui.Controls;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace DalsaNo.SmartBrowser.Commands
{
    /// <summary>Opens the address of the available update, which the start's update check sets.</summary>
    [Transaction(TransactionMode.Manual)]
    public class cUpdate : IExternalCommand
    {
        public static string UpdateUrl = string.Empty;

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            if (string.IsNullOrWhiteSpace(UpdateUrl))
                return Result.Cancelled;
            HttpLinkLauncher.OpenLink(UpdateUrl);
            return Result.Succeeded;
        }
    }
}
