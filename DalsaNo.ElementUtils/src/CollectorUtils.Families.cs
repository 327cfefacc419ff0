using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace DalsaNo.ElementUtils
{
    public static partial class CollectorUtils
    {
        public static bool IsFamilyLoaded(Document document, string familyName) =>
            new FilteredElementCollector(document).OfClass(typeof(Family)).Any(f => f.Name == familyName);

        /// <summary>The types of the document's family with the name.</summary>
        public static List<FamilySymbol> GetFamilySymbols(Document document, string familyName) =>
            new FilteredElementCollector(document).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .Where(s => s.Family?.Name == familyName).ToList();

        /// <summary>
        /// The first type with the name, of the family and the category when they are given; null when none.
        /// </summary>
        public static FamilySymbol GetFamilySymbolBySymbolNameFamilyNameAndCategory(Document document, string symbolName,
            string familyName = null, string categoryName = null) =>
            new FilteredElementCollector(document).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .FirstOrDefault(s => s.Name == symbolName && (familyName == null || s.Family?.Name == familyName)
                    && (categoryName == null || s.Category?.Name == categoryName));
    }
}
