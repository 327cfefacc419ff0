using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using DalsaNo.Common.ValueProviders.Interfaces;
using DalsaNo.ElementExtentions;

namespace DalsaNo.BimCore.Services.CategoryProviders
{
    /// <summary>The categories that the elements (not types) of all documents belong to, each once.</summary>
    public class CategoriesByModelElementsProvider : IProvider<IEnumerable<Category>>
    {
        private readonly DocumentContainer _docH;

        public CategoriesByModelElementsProvider(DocumentContainer docH)
        {
            _docH = docH;
        }

        public IEnumerable<Category> Provide() => _docH.AllDocumentsInfo.Where(d => d.Doc != null)
            .SelectMany(d => new FilteredElementCollector(d.Doc).WhereElementIsNotElementType().ToElements())
            .Select(e => e.Category)
            .Where(c => c != null)
            .GroupBy(c => c.Id)
            .Select(g => g.First())
            .ToList();
    }

    /// <summary>The categories chosen when the user has chosen none: every model category that has elements.</summary>
    public class DefaultCategoriesProvider : IProvider<IEnumerable<BuiltInCategory>>
    {
        private readonly DocumentContainer _docH;

        public DefaultCategoriesProvider(DocumentContainer docH)
        {
            _docH = docH;
        }

        public IEnumerable<BuiltInCategory> Provide() => new CategoriesByModelElementsProvider(_docH).Provide()
            .Where(c => c.CategoryType == CategoryType.Model)
            .Select(c => (BuiltInCategory)c.Id.Value);
    }
}
