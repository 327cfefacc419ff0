using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace DalsaNo.ElementUtils
{
    public static class ElementExtensionMethods
    {
        /// <summary>
        /// Returns null when the element lacks the built-in parameter.
        /// </summary>
        public static Parameter GetParameter(this Element element, BuiltInParameter parameter) => element.get_Parameter(parameter);

        /// <summary>The element's type, or null when it has none.</summary>
        public static Element GetObjectType(this Element element) => element.Document?.GetElement(element.GetTypeId());

        /// <summary>
        /// The false argument leaves out paint materials, and ids that do not resolve to a Material
        /// are dropped.
        /// </summary>
        public static List<Material> GetMaterials(this Element element) =>
            element.GetMaterialIds(false).Select(id => element.Document.GetElement(id)).OfType<Material>().ToList();
    }
}
