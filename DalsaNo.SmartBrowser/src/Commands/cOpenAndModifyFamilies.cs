using System.Windows.Forms;
using Autodesk.Revit.UI;
using DalsaNo.CommonControls.UI.DialogService;
using DalsaNo.CommonControls.UI.DialogService.RevitTaskDialog;
using DalsaNo.Revit.SmartBrowser;
using DalsaNo.Revit.SmartBrowser.XMLDataClases;
using DalsaNo.SmartBrowser.Mui;
using DalsaNo.Utilities.AppDomainUtils;

namespace DalsaNo.SmartBrowser.Commands
{
    /// <summary>
    /// Purges the family files the user picks; each is saved back, and its backup copies go when the
    /// user asks.
    /// </summary>
    public class cOpenAndModifyFamilies : LicensedCommand
    {
        internal override Result Run(UIApplication uiApp)
        {
            using (var dialog = new OpenFileDialog { Filter = "Family files (*.rfa)|*.rfa", Multiselect = true })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return Result.Cancelled;
                bool deleteBackupFiles = new Dialog().ShowYesNoDialog(ConfigAppDomain.GetComponentDisplayName(),
                    SmartBrowserMui.GetString("messageDeleteBackupFiles", "Delete the backup copies of the purged families?")) == MessageDialogResult.Yes;
                foreach (string path in dialog.FileNames)
                    new FamilyCleaner().CleanFamily(uiApp, null, path, PurgeSettingsXML.Load(CurrentPackage.InstalledPackage.InstallFolder), deleteBackupFiles);
            }
            return Result.Succeeded;
        }
    }
}
