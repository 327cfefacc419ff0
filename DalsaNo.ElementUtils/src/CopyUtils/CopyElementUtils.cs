/*
 * Copies drafting views from one Revit document into another with
 * ElementTransformUtils.CopyElements, inside a transaction opened on the target document.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace DalsaNo.ElementUtils.CopyUtils
{
    public static class CopyElementUtils
    {
        /// <summary>Copies the drafting views into the target document, in a transaction of their own.</summary>
        public static ICollection<ElementId> DuplicateDraftingViews(Document source, IEnumerable<ViewDrafting> views, Document target)
        {
            var ids = views.Select(v => v.Id).ToList();
            // With no views, the empty id list comes back and no transaction is opened.
            if (ids.Count == 0)
                return ids;
            using (var transaction = new Transaction(target, "Duplicate drafting views"))
            {
                transaction.Start();
                // The identity transform keeps positions, and the returned ids are those of the
                // new copies in target.
                var copies = ElementTransformUtils.CopyElements(source, ids, target, Transform.Identity, new CopyPasteOptions());
                transaction.Commit();
                return copies;
            }
        }
    }
}
