// Stand-in for the host's API (Autodesk.Revit.DB): a document holds its elements in memory and is
// read from and written to a plain XML file of this stand-in's own format (.rvt, .rte, .rfa).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        private readonly Dictionary<ElementId, Element> _elements = new Dictionary<ElementId, Element>();
        private long _nextId = 100000;

        public Document(string title = "Project1", bool isFamilyDocument = false)
        {
            Title = title;
            IsFamilyDocument = isFamilyDocument;
        }

        public string Title { get; set; }
        public string PathName { get; internal set; } = "";
        public bool IsFamilyDocument { get; }
        public bool IsModifiable { get; internal set; }
        public bool IsValidObject { get; private set; } = true;
        public Settings Settings => new Settings(this);

        /// <summary>The family that a family document defines; it keeps the document's family types.</summary>
        public Family OwnerFamily => !IsFamilyDocument ? null
            : Elements.OfType<Family>().FirstOrDefault(f => f.IsOwner) ?? AddElement(new Family { IsOwner = true, Name = Title });

        public FamilyManager FamilyManager => IsFamilyDocument ? new FamilyManager(OwnerFamily) : null;

        /// <summary>Opens a copy of a loaded family's document, as the family editor does; not while a transaction is open.</summary>
        public Document EditFamily(Family family)
        {
            if (IsModifiable)
                throw new InvalidOperationException("The document has an open transaction.");
            Document familyDocument = FromXml(family.Content, "");
            familyDocument.Title = family.Name;
            return familyDocument;
        }

        /// <summary>Loads a family file; false, with no family, when a family of that name is already loaded.</summary>
        public bool LoadFamily(string filename, out Family family)
        {
            var source = Load(filename);
            var name = Path.GetFileNameWithoutExtension(filename);
            family = null;
            if (Elements.OfType<Family>().Any(f => f.Name == name))
                return false;
            var category = source.OwnerFamily.FamilyCategory;
            family = AddElement(new Family { Name = name, Content = source.ToXml() });
            if (category != null)
                family.FamilyCategory = Category.GetCategory(this, category.Id) ?? AddCategory(category.Name, category.Id.Value, category.CategoryType);
            foreach (var type in source.FamilyManager.Types)
                AddElement(new FamilySymbol { Name = type.Name, FamilyId = family.Id, Category = family.FamilyCategory });
            return true;
        }

        /// <summary>Stand-in only: adds a category (or, with a parent, a subcategory) to the document.</summary>
        public Category AddCategory(string name, long id = 0, CategoryType type = CategoryType.Model, Category parent = null) =>
            AddElement(new CategoryElement { Name = name, CategoryType = type, ParentId = parent?.Id ?? ElementId.InvalidElementId }, id).Category;

        internal IEnumerable<Element> Elements => _elements.Values;

        /// <summary>
        /// A null id gives null here, unlike Revit, which throws ArgumentNullException.
        /// </summary>
        public Element GetElement(ElementId id) => id != null && _elements.TryGetValue(id, out var e) ? e : null;

        /// <summary>Stand-in only: adds an element to the document, as creating it in the host would.</summary>
        public T AddElement<T>(T element, long id = 0) where T : Element
        {
            element.Document = this;
            element.Id = new ElementId(id != 0 ? id : _nextId++);
            _elements[element.Id] = element;
            return element;
        }

        /// <summary>
        /// Only this element is removed, and no open transaction is required. Revit, by contrast,
        /// also deletes the elements that depend on it and throws outside a transaction.
        /// </summary>
        public ICollection<ElementId> Delete(ElementId id)
        {
            var deleted = new List<ElementId>();
            if (_elements.TryGetValue(id, out var element))
            {
                _elements.Remove(id);
                element.Document = null;
                deleted.Add(id);
            }
            return deleted;
        }

        /// <summary>
        /// The active document closes here too; Revit refuses to close the active document with
        /// this call.
        /// </summary>
        public bool Close(bool saveModified = false)
        {
            if (saveModified && !string.IsNullOrEmpty(PathName))
                Save();
            IsValidObject = false;
            return true;
        }

        public void Save() => SaveAs(PathName);

        /// <summary>
        /// An existing file is overwritten here, unlike Revit, which throws unless the save-as
        /// options allow overwriting.
        /// </summary>
        public void SaveAs(string path)
        {
            ToXml().Save(path);
            PathName = path;
        }

        internal XElement ToXml() => new XElement("document",
            new XAttribute("family", IsFamilyDocument),
            new XAttribute("title", Title ?? ""),
            _elements.Values.Select(ElementToXml));

        /// <summary>Stand-in only: reads a document file of this stand-in's XML format.</summary>
        public static Document Load(string path)
        {
            if (!File.Exists(path))
                throw new FileNotFoundException("The file does not exist.", path);
            return FromXml(XDocument.Load(path).Root, path);
        }

        internal static Document FromXml(XElement root, string path)
        {
            var doc = new Document((string)root.Attribute("title") ?? Path.GetFileNameWithoutExtension(path),
                (bool?)root.Attribute("family") ?? false) { PathName = path };
            var nodes = root.Elements("element").ToList();
            foreach (var node in nodes)
            {
                var type = typeof(Element).Assembly.GetType("Autodesk.Revit.DB." + (string)node.Attribute("class"), false)
                           ?? typeof(Element).Assembly.GetTypes().FirstOrDefault(t => t.Name == (string)node.Attribute("class"))
                           ?? typeof(Element);
                var element = (Element)Activator.CreateInstance(type, true);
                element.Name = (string)node.Attribute("name") ?? "";
                element.UniqueId = (string)node.Attribute("uniqueId") ?? element.UniqueId;
                element.TypeId = new ElementId((long?)node.Attribute("typeId") ?? -1);
                doc.AddElement(element, (long)node.Attribute("id"));
                doc._nextId = Math.Max(doc._nextId, element.Id.Value + 1);
            }
            foreach (var node in nodes)
            {
                var element = doc.GetElement(new ElementId((long)node.Attribute("id")));
                var category = (long?)node.Attribute("category");
                if (category != null)
                    element.Category = Category.GetCategory(doc, new ElementId(category.Value));
                foreach (var p in node.Elements("parameter"))
                {
                    var storage = (StorageType)Enum.Parse(typeof(StorageType), (string)p.Attribute("storage"));
                    var parameter = element.AddParameter((string)p.Attribute("name"), storage,
                        ParseValue(storage, (string)p.Attribute("value")),
                        (BuiltInParameter)((int?)p.Attribute("builtIn") ?? -1));
                    parameter.IsReadOnly = (bool?)p.Attribute("readOnly") ?? false;
                    parameter.GUID = p.Attribute("guid") != null ? new Guid((string)p.Attribute("guid")) : Guid.Empty;
                }
                element.ReadXml(node);
            }
            return doc;
        }

        private static XElement ElementToXml(Element e)
        {
            var node = new XElement("element",
                new XAttribute("id", e.Id.Value),
                new XAttribute("class", e.GetType().Name),
                new XAttribute("name", e.Name ?? ""),
                new XAttribute("uniqueId", e.UniqueId),
                new XAttribute("typeId", e.TypeId.Value));
            if (e.Category != null)
                node.Add(new XAttribute("category", e.Category.Id.Value));
            foreach (var p in e.ParameterList)
            {
                var pn = new XElement("parameter",
                    new XAttribute("name", p.Definition.Name),
                    new XAttribute("storage", p.StorageType),
                    new XAttribute("builtIn", (int)p.BuiltIn),
                    new XAttribute("readOnly", p.IsReadOnly));
                if (p.RawValue != null)
                    pn.Add(new XAttribute("value", p.RawValue is ElementId id ? id.Value.ToString(CultureInfo.InvariantCulture) : Convert.ToString(p.RawValue, CultureInfo.InvariantCulture)));
                if (p.IsShared)
                    pn.Add(new XAttribute("guid", p.GUID));
                node.Add(pn);
            }
            e.WriteXml(node);
            return node;
        }

        private static object ParseValue(StorageType storage, string text)
        {
            if (text == null)
                return null;
            switch (storage)
            {
                case StorageType.Integer: return int.Parse(text, CultureInfo.InvariantCulture);
                case StorageType.Double: return double.Parse(text, CultureInfo.InvariantCulture);
                case StorageType.ElementId: return new ElementId(long.Parse(text, CultureInfo.InvariantCulture));
                default: return text;
            }
        }
    }
}
