/*
 * Picks the categories and elements a tree starts from. A non-empty valid selection in the active
 * document is used as it is; otherwise a modal category dialog is shown and its choices are
 * returned.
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
using DalsaNo.BimTreeCore.Services.CategoryProviders;
using DalsaNo.BimTreeCore.UI.Categories;
using DalsaNo.Utilities.Extensions;


namespace DalsaNo.BimTreeCore.Services.InitialElementsAndCategoryProviders
{
    public class FromSelectionOrPromptToSelectWithGrouping : IInitialManageBimDataProvider
    {
        public ElementsAndCategories Provide(DocumentContainer item)
        {
            var selected = SelectionUtils.GetValidSelectedElements(item.ActiveUiDocument);
            if (selected.Any())
            {
                return new ElementsAndCategories
                { Categories = selected.GetCategories().Select(x => ((BuiltInCategory)x.Id.IntOrLong())),
                  Elements = selected
                };
            }
            return PromptToSelect(item);
        }

        // The dialog is in a method of its own, so the selection path also runs where WPF is missing.
        private static ElementsAndCategories PromptToSelect(DocumentContainer item)
        {
            var catsSelection =
                new CategoriesSelectionWithGroupingViewModel(item, new CategoriesVMProvider(item, new CategoriesByModelElementsProvider(item)));

            var mainView = new CategoriesWithGroupingSelectMainView(catsSelection);


            var dialogResult = mainView.ShowDialog();

            // A null or false dialog result counts as a cancel and makes the provider return null,
            // so callers must handle null.
            if (dialogResult.HasValue && dialogResult.Value)
            {
                // The view model is read back from DataContext. If that is not a
                // CategoriesSelectionWithGroupingViewModel, both category properties come back
                // null.
                var cSelection = mainView?.DataContext as CategoriesSelectionWithGroupingViewModel;
                // Elements stays unset in this branch, unlike the selection branch.
                return new ElementsAndCategories
                {
                    Categories = cSelection?.SelectedBuiltInCategories,
                    AvailableCategories = cSelection?.AllCategories
                };
            }             
            else return null;
        }
    }
}
