// Stand-in for the host's API (Autodesk.Revit.DB): families, their types (symbols) and the family
// manager of a family document. A loaded family keeps the whole family document it was loaded from,
// which EditFamily opens again; the owner family of a family document keeps the document's family
// types.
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
            node.Add(new XAttribute("owner", IsOwner), Types.Select(t => new XElement("familyType", new XAttribute("name", t.Name))));
            if (Content != null)
                node.Add(new XElement(Content));
        }

        protected internal override void ReadXml(XElement node)
        {
            IsOwner = (bool?)node.Attribute("owner") ?? false;
            Types.AddRange(node.Elements("familyType").Select(t => new FamilyType((string)t.Attribute("name"))));
            Content = node.Element("document");
        }
    }

    public class FamilySymbol : ElementType
    {
        internal ElementId FamilyId { get; set; } = ElementId.InvalidElementId;

        public Family Family => Document?.GetElement(FamilyId) as Family;
        public override string FamilyName => Family?.Name ?? "";

        protected internal override void WriteXml(XElement node) => node.Add(new XAttribute("family", FamilyId.Value));

        protected internal override void ReadXml(XElement node) => FamilyId = new ElementId((long?)node.Attribute("family") ?? -1);
    }

    public class FamilyType
    {
        internal FamilyType(string name) { Name = name; }

        public string Name { get; }

        /// <summary>The stand-in keeps no values of family parameters.</summary>
        public ElementId AsElementId(FamilyParameter familyParameter) => ElementId.InvalidElementId;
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

        public IList<FamilyParameter> GetParameters() => new List<FamilyParameter>();

        public FamilyType NewType(string typeName)
        {
            var type = new FamilyType(typeName);
            _owner.Types.Add(type);
            return type;
        }
    }

    public class FamilyTypeSet : IEnumerable<FamilyType>
    {
        private readonly List<FamilyType> _types;

        internal FamilyTypeSet(IEnumerable<FamilyType> types) { _types = types.ToList(); }

        public int Size => _types.Count;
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
