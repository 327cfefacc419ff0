// Stand-in for the host's API (Autodesk.Revit.DB): element filters that a collector passes elements through.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract class ElementFilter
    {
        public abstract bool PassesFilter(Element element);
    }

    public class ElementMulticategoryFilter : ElementFilter
    {
        private readonly List<long> _categories;
        private readonly bool _inverted;

        public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories, bool inverted = false)
        {
            _categories = categories.Select(c => (long)c).ToList();
            _inverted = inverted;
        }

        public override bool PassesFilter(Element element) =>
            (element.Category != null && _categories.Contains(element.Category.Id.Value)) != _inverted;
    }

    public class ElementMulticlassFilter : ElementFilter
    {
        private readonly List<Type> _types;

        public ElementMulticlassFilter(IList<Type> types) { _types = types.ToList(); }

        public override bool PassesFilter(Element element) => _types.Any(t => t.IsInstanceOfType(element));
    }

    public class ElementIsElementTypeFilter : ElementFilter
    {
        private readonly bool _inverted;

        public ElementIsElementTypeFilter(bool inverted = false) { _inverted = inverted; }

        public override bool PassesFilter(Element element) => (element is ElementType) != _inverted;
    }

    public class LogicalAndFilter : ElementFilter
    {
        private readonly ElementFilter _first, _second;

        public LogicalAndFilter(ElementFilter first, ElementFilter second)
        {
            _first = first;
            _second = second;
        }

        public override bool PassesFilter(Element element) => _first.PassesFilter(element) && _second.PassesFilter(element);
    }
}
