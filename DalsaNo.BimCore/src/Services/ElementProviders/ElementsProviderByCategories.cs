using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using DalsaNo.BimCore.Models.BimElement;
using DalsaNo.Common.ValueProviders.Interfaces;
using DalsaNo.ElementExtentions;

namespace DalsaNo.BimCore.Services.ElementProviders
{
    /// <summary>Gives the elements of the given categories.</summary>
    public interface IIBimElementsByCategoriesProvider
    {
        IEnumerable<IBimElement> Provide(List<BuiltInCategory> categories);
    }

    /// <summary>
    /// Gives the elements of the given categories from every document, through the filter that the
    /// filter provider makes for those categories.
    /// </summary>
    public class ElementsProviderByCategories : IIBimElementsByCategoriesProvider
    {
        private readonly IEnumerable<DocumentInfo> _documents;
        private readonly IValueProvider<List<BuiltInCategory>, ElementFilter> _filterProvider;

        public ElementsProviderByCategories(IEnumerable<DocumentInfo> documents, IValueProvider<List<BuiltInCategory>, ElementFilter> filterProvider)
        {
            _documents = documents;
            _filterProvider = filterProvider;
        }

        public IEnumerable<IBimElement> Provide(List<BuiltInCategory> categories)
        {
            var filter = _filterProvider.Provide(categories);
            return _documents.Where(d => d.Doc != null)
                .SelectMany(d => new FilteredElementCollector(d.Doc).WherePasses(filter).ToElements())
                .Select(e => new ElementAndDocInstance { E = e })
                .ToList();
        }
    }
}
