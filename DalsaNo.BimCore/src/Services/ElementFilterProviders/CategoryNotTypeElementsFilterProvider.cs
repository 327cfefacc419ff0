using System.Collections.Generic;
using Autodesk.Revit.DB;
using DalsaNo.Common.ValueProviders.Interfaces;

namespace DalsaNo.BimCore.Services.ElementFilterProviders
{
    /// <summary>
    /// The filter of the elements of some categories (of all other categories when inverted) that
    /// are not element types, and that also pass the additional filter when one is given.
    /// </summary>
    public class CategoryNotTypeElementsFilterProvider : IValueProvider<List<BuiltInCategory>, ElementFilter>
    {
        private readonly bool _inverted;
        private readonly ElementFilter _additionalFilter;

        public CategoryNotTypeElementsFilterProvider(bool inverted, ElementFilter additionalFilter)
        {
            _inverted = inverted;
            _additionalFilter = additionalFilter;
        }

        public ElementFilter Provide(List<BuiltInCategory> categories)
        {
            ElementFilter filter = new LogicalAndFilter(new ElementMulticategoryFilter(categories, _inverted), new ElementIsElementTypeFilter(true));
            return _additionalFilter == null ? filter : new LogicalAndFilter(filter, _additionalFilter);
        }
    }
}
