using Autodesk.Revit.DB;

namespace DalsaNo.ElementUtils
{
    public static partial class DocumentUtils
    {
        /// <summary>Deletes the element with its dependents; the host's refusal comes back as its exception.</summary>
        public static void DeleteElement(Document document, ElementId id) => document.Delete(id);
    }
}
