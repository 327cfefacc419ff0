// Stand-in for the host's API (Autodesk.Revit.DB): elements live in a Document in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public class Element
    {
        internal readonly List<Parameter> ParameterList = new List<Parameter>();

        public Document Document { get; internal set; }
        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        public string UniqueId { get; internal set; } = Guid.NewGuid().ToString();
        public virtual string Name { get; set; } = "";
        public virtual Category Category { get; set; }
        internal ElementId TypeId { get; set; } = ElementId.InvalidElementId;

        public IList<Parameter> Parameters => ParameterList;

        public ElementId GetTypeId() => TypeId;

        public ElementId ChangeTypeId(ElementId typeId)
        {
            TypeId = typeId;
            return Id;
        }

        /// <summary>The materials the element's parameters point to.</summary>
        public ICollection<ElementId> GetMaterialIds(bool returnPaintMaterials) =>
            ParameterList.Where(p => p.StorageType == StorageType.ElementId && Document?.GetElement(p.AsElementId()) is Material)
                .Select(p => p.AsElementId()).Distinct().ToList();

        public Parameter LookupParameter(string name) => ParameterList.FirstOrDefault(p => p.Definition.Name == name);

        public Parameter get_Parameter(BuiltInParameter parameter) =>
            parameter == BuiltInParameter.INVALID ? null : ParameterList.FirstOrDefault(p => p.BuiltIn == parameter);

        /// <summary>Stand-in only: gives the element a parameter, as a family or project file would.</summary>
        public Parameter AddParameter(string name, StorageType storageType, object value = null, BuiltInParameter builtIn = BuiltInParameter.INVALID)
        {
            var parameter = new Parameter(this, name, storageType, value, builtIn);
            ParameterList.Add(parameter);
            return parameter;
        }

        /// <summary>Class-specific state written to and read from the stand-in's XML file.</summary>
        protected internal virtual void WriteXml(XElement node) { }
        protected internal virtual void ReadXml(XElement node) { }
    }
}
