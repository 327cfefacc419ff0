using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DalsaNo.BimCore.Models.BimElement;

namespace DalsaNo.BimCore.Utils
{
    public static class SelectionUtils
    {
        /// <summary>
        /// The selected elements of the document that still exist, have a category and are not
        /// element types; none without a document.
        /// </summary>
        public static List<ElementAndDocInstance> GetValidSelectedElements(UIDocument uiDoc) =>
            uiDoc?.Selection.GetElementIds()
                .Select(uiDoc.Document.GetElement)
                .Where(e => e != null && e.Category != null && !(e is ElementType))
                .Select(e => new ElementAndDocInstance { E = e })
                .ToList() ?? new List<ElementAndDocInstance>();

        /// <summary>The categories of the elements, each once, in the elements' order.</summary>
        public static IEnumerable<Category> GetCategories(this IEnumerable<ElementAndDocInstance> elements) =>
            elements.Select(e => e.E.Category).GroupBy(c => c.Id).Select(g => g.First());
    }
}
