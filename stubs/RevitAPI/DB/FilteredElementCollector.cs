// Stand-in for the host's API (Autodesk.Revit.DB): queries over a document's elements.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class FilteredElementCollector : IEnumerable<Element>, IDisposable
    {
        private IEnumerable<Element> _elements;

        public FilteredElementCollector(Document document)
        {
            // Enumerating or calling ToElements with no filter applied gives every element here,
            // whereas Revit throws an InvalidOperationException when a collector has no filter.
            _elements = document.Elements.Where(e => e is not CategoryElement).ToList();
        }

        public FilteredElementCollector OfClass(Type type) => Where(type.IsInstanceOfType);

        public FilteredElementCollector OfCategory(BuiltInCategory category) => OfCategoryId(new ElementId(category));

        public FilteredElementCollector OfCategoryId(ElementId id) => Where(e => e.Category != null && e.Category.Id == id);

        public FilteredElementCollector WherePasses(ElementFilter filter) => Where(filter.PassesFilter);

        public FilteredElementCollector WhereElementIsElementType() => Where(e => e is ElementType);

        public FilteredElementCollector WhereElementIsNotElementType() => Where(e => e is not ElementType);

        public FilteredElementCollector Where(Func<Element, bool> predicate)
        {
            // This instance Where narrows this same collector and returns it; Revit's collector
            // has no such member, so a call there resolves to LINQ's Where, which leaves the
            // collector unchanged.
            _elements = _elements.Where(predicate).ToList();
            return this;
        }

        public IList<Element> ToElements() => _elements.ToList();

        public ICollection<ElementId> ToElementIds() => _elements.Select(e => e.Id).ToList();

        public Element FirstElement() => _elements.FirstOrDefault();

        public void Dispose() { }

        public IEnumerator<Element> GetEnumerator() => _elements.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ElementType : Element
    {
    }
}
