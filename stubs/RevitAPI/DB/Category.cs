// Stand-in for the host's API (Autodesk.Revit.DB): categories and subcategories of a document.
// Each is kept as a hidden CategoryElement, so that it is saved, found and deleted like an element.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public enum CategoryType { Invalid, Model, Annotation, Internal, AnalyticalModel }

    public class Category
    {
        internal CategoryElement Holder;

        public ElementId Id => Holder.Id;
        public string Name => Holder.Name;
        public CategoryType CategoryType => Holder.CategoryType;
        public bool IsVisibleInUI => Holder.IsVisibleInUI;

        /// <summary>The stand-in keeps the projection line pattern only.</summary>
        public ElementId GetLinePatternId(GraphicsStyleType graphicsStyleType) =>
            graphicsStyleType == GraphicsStyleType.Projection ? Holder.LinePatternId : ElementId.InvalidElementId;

        /// <summary>
        /// Only the projection pattern is stored. A Cut style type is ignored without error in this
        /// stub, whereas Revit's Category.SetLinePatternId also sets the cut line pattern.
        /// </summary>
        public void SetLinePatternId(ElementId linePatternId, GraphicsStyleType graphicsStyleType)
        {
            if (graphicsStyleType == GraphicsStyleType.Projection)
                Holder.LinePatternId = linePatternId;
        }

        public CategoryNameMap SubCategories => new CategoryNameMap(
            Holder.Document?.Elements.OfType<CategoryElement>().Where(c => c.ParentId == Id).Select(c => c.Category) ?? Enumerable.Empty<Category>());

        public static Category GetCategory(Document document, BuiltInCategory builtInCategory) => GetCategory(document, new ElementId(builtInCategory));

        public static Category GetCategory(Document document, ElementId id) => (document.GetElement(id) as CategoryElement)?.Category;
    }

    /// <summary>Stand-in only: the element that keeps a category in its document.</summary>
    public class CategoryElement : Element
    {
        public CategoryElement() { Category = new Category { Holder = this }; }

        public override Category Category { get; set; }
        public CategoryType CategoryType { get; set; } = CategoryType.Model;
        public ElementId ParentId { get; set; } = ElementId.InvalidElementId;
        public bool IsVisibleInUI { get; set; } = true;
        public ElementId LinePatternId { get; set; } = ElementId.InvalidElementId;

        protected internal override void WriteXml(XElement node)
        {
            node.Attribute("category")?.Remove();
            node.Add(new XAttribute("categoryType", CategoryType), new XAttribute("parent", ParentId.Value),
                new XAttribute("visible", IsVisibleInUI), new XAttribute("linePattern", LinePatternId.Value));
        }

        protected internal override void ReadXml(XElement node)
        {
            CategoryType = (CategoryType)Enum.Parse(typeof(CategoryType), (string)node.Attribute("categoryType") ?? "Model");
            ParentId = new ElementId((long?)node.Attribute("parent") ?? -1);
            IsVisibleInUI = (bool?)node.Attribute("visible") ?? true;
            LinePatternId = new ElementId((long?)node.Attribute("linePattern") ?? -1);
        }
    }

    public class CategoryNameMap : IEnumerable<Category>
    {
        private readonly List<Category> _items;

        internal CategoryNameMap(IEnumerable<Category> items) { _items = items.ToList(); }

        public Category get_Item(string name) => _items.FirstOrDefault(c => c.Name == name);
        public Category get_Item(BuiltInCategory category) => _items.FirstOrDefault(c => c.Id.Value == (long)category);

        public IEnumerator<Category> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Categories : CategoryNameMap
    {
        internal Categories(IEnumerable<Category> items) : base(items) { }
    }

    public class Settings
    {
        private readonly Document _document;

        internal Settings(Document document) { _document = document; }

        public Categories Categories => new Categories(
            _document.Elements.OfType<CategoryElement>().Where(c => c.ParentId == ElementId.InvalidElementId).Select(c => c.Category));
    }
}
