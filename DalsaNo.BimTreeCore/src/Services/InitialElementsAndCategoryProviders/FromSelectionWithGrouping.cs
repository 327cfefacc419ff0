/*
 * Ignores the current selection and returns the default categories together with every category
 * found among model elements, ordered by name.
 */
using System.Linq;

using Autodesk.Revit.DB;

using DalsaNo.ElementExtentions;
using DalsaNo.Common.ValueProviders.Interfaces;
using DalsaNo.BimCore.Data;
using DalsaNo.BimCore.Enums;
using DalsaNo.BimCore.Services.CategoryProviders;
using DalsaNo.BimCore.Utils;
using DalsaNo.BimCore.Models.BimElement;
using DalsaNo.BimTreeCore.Models.Categories;
using DalsaNo.BimTreeCore.UI.Categories;

namespace DalsaNo.BimTreeCore.Services.InitialElementsAndCategoryProviders
{
    public class FromSelectionWithGrouping : IInitialManageBimDataProvider
    {
        public ElementsAndCategories Provide(DocumentContainer item)
        {
            // Both sequences are materialized with ToList here, so later enumeration does not run
            // the providers again.
            return new ElementsAndCategories
            {
                Categories = new DefaultCategoriesProvider(item).Provide().ToList(),
                AvailableCategories =
                new CategoriesByModelElementsProvider(item).Provide().OrderBy(o => o.Name).ToList()
            };                
        }
    }
}
