using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace DalsaNo.ElementUtils
{
    public static partial class CollectorUtils
    {
        public static Element GetElement(Document document, ElementId id) => document.GetElement(id);

        /// <summary>
        /// The document's elements of the given class (or a subclass of it).
        /// </summary>
        public static List<Element> GetElementsOfClass(Document document, Type type) =>
            new FilteredElementCollector(document).OfClass(type).ToElements().ToList();
    }
}
