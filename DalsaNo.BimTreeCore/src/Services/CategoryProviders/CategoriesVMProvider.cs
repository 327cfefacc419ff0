/*
 * Turns every category from the injected provider into a CategoryVM and returns them sorted by
 * name with an alphanumeric comparer.
 */
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;

using DalsaNo.BimCore.Services.CategoryProviders;
using DalsaNo.Common.Filtering.Interfaces;
using DalsaNo.Common.ValueProviders.Interfaces;
using DalsaNo.BimTreeCore.Models.Categories;
using DalsaNo.BimCore.Services.ElementFilterProviders;
using DalsaNo.BimCore.Services.ElementProviders;
using DalsaNo.Utilities.Comparers;
using DalsaNo.ElementExtentions;

namespace DalsaNo.BimTreeCore.Services.CategoryProviders
{
    public class CategoriesVMProvider : IProvider<IEnumerable<CategoryVM>>
    {
        private DocumentContainer _docH;
        private IProvider<IEnumerable<Category>> _categoriesProvider;
        public CategoriesVMProvider(DocumentContainer docH,IProvider<IEnumerable<Category>> categoriesProvider)
        {
            _docH = docH;
            _categoriesProvider = categoriesProvider;
        }
        public IEnumerable<CategoryVM> Provide()
        {
            return  Collect().OrderBy(x => x.Name, new AlphanumComparatorIvariantCultureInfo<string>());
        }

        /// <summary>
        /// This is a lazy iterator. The categories provider is called only when the result is
        /// enumerated, and each enumeration calls it again and builds new view models.
        /// </summary>
        private IEnumerable<CategoryVM> Collect()
        { 
            var categories = _categoriesProvider.Provide();            

            foreach (var category in categories)
            {
                // Each view model gets its own ElementsProviderByCategories over the container's
                // AllDocumentsInfo, so no element provider is shared between categories.
                yield return new CategoryVM
                {
                 Cat = category,
                 ElementsByCategoriesProvider =
                 new ElementsProviderByCategories(_docH.AllDocumentsInfo, new CategoryNotTypeElementsFilterProvider(false, null))
                };
            }            
        }
    }
}
