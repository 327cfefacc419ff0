using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace DalsaNo.ElementUtils
{
    public static partial class DocumentUtils
    {
        /// <summary>Loads one type of a family file; the loaded (or found) type comes back in symbol.</summary>
        public static bool LoadFamilySymbol(Document document, string familyPath, string symbolName, IFamilyLoadOptions options, ref FamilySymbol symbol)
        {
            bool loaded = document.LoadFamilySymbol(familyPath, symbolName, options, out FamilySymbol loadedSymbol);
            if (loadedSymbol != null)
                symbol = loadedSymbol;
            return loaded;
        }

        /// <summary>
        /// Copies the system types (or views) of the given classes and name from a project or template
        /// file into the active document, in its open transaction; the ids of the copies.
        /// </summary>
        public static ICollection<ElementId> LoadSystemElement(UIApplication uiApp, List<Type> systemTypes, string path, string name)
        {
            Document source = uiApp.Application.OpenDocumentFile(path);
            try
            {
                var ids = new FilteredElementCollector(source).WherePasses(new ElementMulticlassFilter(systemTypes))
                    .Where(e => e.Name == name).Select(e => e.Id).ToList();
                return ids.Count == 0 ? new List<ElementId>()
                    : ElementTransformUtils.CopyElements(source, ids, uiApp.ActiveUIDocument.Document, Transform.Identity, new CopyPasteOptions());
            }
            finally
            {
                source.Close(false);
            }
        }

        public static UIDocument OpenAndActivateDocument(UIApplication uiApp, string path) => uiApp.OpenAndActivateDocument(path);
    }
}
