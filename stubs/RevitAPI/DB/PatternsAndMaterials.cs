// Stand-in for the host's API (Autodesk.Revit.DB): line and fill patterns, filled regions,
// materials and their assets, levels; only the members the project calls.
using System.Collections.Generic;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public enum GraphicsStyleType { Projection, Cut }

    public class LinePatternElement : Element { }

    public class FillPatternElement : Element { }

    public class FilledRegionType : ElementType { }

    public class FilledRegion : Element { }

    public class Level : Element { }

    public class AppearanceAssetElement : Element { }

    public class PropertySetElement : Element { }

    public class Material : Element
    {
        /// <summary>
        /// These can be set without an open transaction here; Revit throws when the document is not
        /// modifiable.
        /// </summary>
        public ElementId AppearanceAssetId { get; set; } = ElementId.InvalidElementId;
        public ElementId StructuralAssetId { get; set; } = ElementId.InvalidElementId;
        public ElementId ThermalAssetId { get; set; } = ElementId.InvalidElementId;

        protected internal override void WriteXml(XElement node) =>
            node.Add(new XAttribute("appearance", AppearanceAssetId.Value), new XAttribute("structural", StructuralAssetId.Value), new XAttribute("thermal", ThermalAssetId.Value));

        protected internal override void ReadXml(XElement node)
        {
            AppearanceAssetId = new ElementId((long?)node.Attribute("appearance") ?? -1);
            StructuralAssetId = new ElementId((long?)node.Attribute("structural") ?? -1);
            ThermalAssetId = new ElementId((long?)node.Attribute("thermal") ?? -1);
        }
    }

    public class ElementSet : List<Element> { }
}
