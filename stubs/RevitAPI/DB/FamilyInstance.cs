// Stand-in for the host's API (Autodesk.Revit.DB): placed family instances.
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public class Instance : Element
    {
    }

    public class FamilyInstance : Instance
    {
        public ElementId SpaceId { get; set; } = ElementId.InvalidElementId;

        public FamilySymbol Symbol => Document?.GetElement(TypeId) as FamilySymbol;

        protected internal override void WriteXml(XElement node) => node.Add(new XAttribute("space", SpaceId.Value));

        protected internal override void ReadXml(XElement node) => SpaceId = new ElementId((long?)node.Attribute("space") ?? -1);
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public class Space : Element
    {
    }
}
