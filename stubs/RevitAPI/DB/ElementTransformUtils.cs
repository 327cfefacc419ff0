// Stand-in for the host's API (Autodesk.Revit.DB): copying elements from one document into another.
// A copy keeps its class, name, parameters and own state; its category is the target document's
// category of the same id, added when the target lacks it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public class CopyPasteOptions
    {
    }

    /// <summary>The stand-in's copies carry no geometry, so a transform moves nothing.</summary>
    public class Transform
    {
        public static Transform Identity => new Transform();
    }

    public static class ElementTransformUtils
    {
        public static ICollection<ElementId> CopyElements(Document sourceDocument, ICollection<ElementId> elementsToCopy,
            Document destinationDocument, Transform transform, CopyPasteOptions options)
        {
            var copies = new List<ElementId>();
            foreach (Element source in elementsToCopy.Select(sourceDocument.GetElement).Where(e => e != null))
            {
                var copy = (Element)Activator.CreateInstance(source.GetType(), true);
                copy.Name = source.Name;
                if (source.Category != null)
                    copy.Category = Category.GetCategory(destinationDocument, source.Category.Id)
                        ?? destinationDocument.AddCategory(source.Category.Name, source.Category.Id.Value, source.Category.CategoryType);
                foreach (Parameter p in source.Parameters)
                    copy.AddParameter(p.Definition.Name, p.StorageType, p.RawValue, p.BuiltIn).IsReadOnly = p.IsReadOnly;
                var state = new XElement("element");
                source.WriteXml(state);
                copy.ReadXml(state);
                copies.Add(destinationDocument.AddElement(copy).Id);
            }
            return copies;
        }
    }
}
