using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DalsaNo.CommonControls.UI.DialogService.RevitTaskDialog;
using DalsaNo.ElementExtentions;
using DalsaNo.SmartBrowser.BusinessLogic.FamilyLoadManagers;
using DalsaNo.SmartBrowser.DAL.LibraryReaders.Repositories;
using DalsaNo.SmartBrowser.Models.FamilyLibrary;
using DalsaNo.Utilities.AppDomainUtils;

namespace DalsaNo.SmartBrowser.Commands
{
    /// <summary>
    /// Loads again, from the current library, the project's families that the library holds.
    /// </summary>
    public class cUpdateFamiliesFromLibrary : LicensedCommand
    {
        internal override Result Run(UIApplication uiApp)
        {
            FamiliesXmlLibrary library = new FamiliesXmlLibraryRepository(ConfigAppDomain.GetComponentLibaryPath()).Load();
            if (library == null)
                return Result.Cancelled;
            Document doc = uiApp.ActiveUIDocument.Document;
            var projectFamilies = new FilteredElementCollector(doc).OfClass(typeof(Family)).Select(f => f.Name).ToList();
            var families = library.Family.Where(f => !f.SystemFamily && projectFamilies.Contains(f.FamilyName)).ToList();
            new FamilyModelManager(new DocumentContainer(uiApp), new Dialog()).Load(families);
            return Result.Succeeded;
        }
    }
}
