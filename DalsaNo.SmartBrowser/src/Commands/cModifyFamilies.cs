using Autodesk.Revit.UI;
using DalsaNo.Revit.SmartBrowser;
using DalsaNo.Revit.SmartBrowser.XMLDataClases;

namespace DalsaNo.SmartBrowser.Commands
{
    /// <summary>Purges the active family document.</summary>
    public class cModifyFamilies : LicensedCommand
    {
        internal override Result Run(UIApplication uiApp)
        {
            new FamilyCleaner().CleanFamily(uiApp, null, null, PurgeSettingsXML.Load(CurrentPackage.InstalledPackage.InstallFolder), false);
            return Result.Succeeded;
        }
    }
}
