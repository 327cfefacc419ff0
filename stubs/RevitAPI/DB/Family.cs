// Stand-in for the host's API (Autodesk.Revit.DB): families, their types (symbols) and the family
// manager of a family document. A loaded family keeps the whole family document it was loaded from,
// which EditFamily opens again; the owner family of a family document keeps the document's family
// types, its family parameters and each type's values of them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public class Family : Element
    {
        internal bool IsOwner { get; set; }
        internal XElement Content { get; set; }
        internal readonly List<FamilyType> Types = new List<FamilyType>();
        internal readonly List<FamilyParameter> FamilyParameters = new List<FamilyParameter>();
        internal FamilyType CurrentType;

        public bool IsEditable { get; set; } = true;

        public Category FamilyCategory
        {
            get => Category;
            set => Category = value;
        }

        public ISet<ElementId> GetFamilySymbolIds() =>
            new HashSet<ElementId>(Document.Elements.OfType<FamilySymbol>().Where(s => s.FamilyId == Id).Select(s => s.Id));

        protected internal override void WriteXml(XElement node)
        {
            node.Add(new XAttribute("owner", IsOwner),
                FamilyParameters.Select(p => new XElement("familyParameter", new XAttribute("name", p.Definition.Name),
                    new XAttribute("type", p.Definition.ParameterType), new XAttribute("storage", p.StorageType))),
                Types.Select(t => new XElement("familyType", new XAttribute("name", t.Name),
                    t.Values.Select(v => new XElement("value", new XAttribute("parameter", v.Key), new XAttribute("id", v.Value.Value))))));
            if (Content != null)
                node.Add(new XElement(Content));
        }

        protected internal override void ReadXml(XElement node)
        {
            IsOwner = (bool?)node.Attribute("owner") ?? false;
            FamilyParameters.AddRange(node.Elements("familyParameter").Select(p => new FamilyParameter
            {
                Definition = new Definition((string)p.Attribute("name")) { ParameterType = (ParameterType)System.Enum.Parse(typeof(ParameterType), (string)p.Attribute("type")) },
                StorageType = (StorageType)System.Enum.Parse(typeof(StorageType), (string)p.Attribute("storage"))
            }));
            foreach (var t in node.Elements("familyType"))
            {
                var type = new FamilyType((string)t.Attribute("name"));
                foreach (var v in t.Elements("value"))
                    type.Values[(string)v.Attribute("parameter")] = new ElementId((long)v.Attribute("id"));
                Types.Add(type);
            }
            Content = node.Element("document");
        }
    }

    public class FamilySymbol : ElementType
    {
        internal ElementId FamilyId { get; set; } = ElementId.InvalidElementId;

        public Family Family => Document?.GetElement(FamilyId) as Family;

        protected internal override void WriteXml(XElement node) => node.Add(new XAttribute("family", FamilyId.Value));

        protected internal override void ReadXml(XElement node) => FamilyId = new ElementId((long?)node.Attribute("family") ?? -1);
    }

    public class FamilyType
    {
        internal FamilyType(string name) { Name = name; }

        public string Name { get; }
        internal readonly Dictionary<string, ElementId> Values = new Dictionary<string, ElementId>();

        public ElementId AsElementId(FamilyParameter familyParameter) =>
            Values.TryGetValue(familyParameter.Definition.Name, out var id) ? id : ElementId.InvalidElementId;
    }

    public class FamilyParameter
    {
        public Definition Definition { get; internal set; }
        public StorageType StorageType { get; internal set; }
    }

    public class FamilyManager
    {
        private readonly Family _owner;

        internal FamilyManager(Family owner) { _owner = owner; }

        public FamilyTypeSet Types => new FamilyTypeSet(_owner.Types);

        public IList<FamilyParameter> GetParameters() => _owner.FamilyParameters.ToList();

        /// <summary>Adds a parameter whose values are family types of the category.</summary>
        public FamilyParameter AddParameter(string parameterName, ForgeTypeId groupTypeId, Category familyCategory, bool isInstance)
        {
            var parameter = new FamilyParameter
            {
                Definition = new Definition(parameterName) { ParameterType = ParameterType.FamilyType },
                StorageType = StorageType.ElementId
            };
            _owner.FamilyParameters.Add(parameter);
            return parameter;
        }

        /// <summary>Sets the value of the current type: the type made last, else the first.</summary>
        public void Set(FamilyParameter familyParameter, ElementId value) =>
            (_owner.CurrentType ?? _owner.Types.First()).Values[familyParameter.Definition.Name] = value;

        public FamilyType NewType(string typeName)
        {
            var type = new FamilyType(typeName);
            _owner.Types.Add(type);
            _owner.CurrentType = type;
            return type;
        }
    }

    public class FamilyTypeSet : IEnumerable<FamilyType>
    {
        private readonly List<FamilyType> _types;

        internal FamilyTypeSet(IEnumerable<FamilyType> types) { _types = types.ToList(); }

        public FamilyTypeSetIterator ForwardIterator() => new FamilyTypeSetIterator(_types);
        public IEnumerator<FamilyType> GetEnumerator() => _types.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class FamilyTypeSetIterator : System.IDisposable
    {
        private readonly List<FamilyType> _types;
        private int _index = -1;

        internal FamilyTypeSetIterator(List<FamilyType> types) { _types = types; }

        public object Current => _index >= 0 && _index < _types.Count ? _types[_index] : null;
        public bool MoveNext() => ++_index < _types.Count;
        public void Reset() => _index = -1;
        public void Dispose() { }
    }
}
