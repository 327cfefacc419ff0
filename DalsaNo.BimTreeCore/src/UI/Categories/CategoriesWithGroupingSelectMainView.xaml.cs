using System.Windows;
using System.Windows.Input;
using DalsaNo.BimTreeCore.Models.Categories;

namespace DalsaNo.BimTreeCore.UI.Categories
{
    /// <summary>
    /// The category dialog: model, annotation and analytical groups of its view model, which loads
    /// them when the window loads and closes it (OK gives true).
    /// </summary>
    public partial class CategoriesWithGroupingSelectMainView : Window
    {
        public CategoriesWithGroupingSelectMainView(CategoriesSelectionWithGroupingViewModel model)
        {
            DataContext = model;
            model.Close += CloseView;
            Loaded += (s, e) => model.ViewLoaded();
            InitializeComponent();
        }

        private void CloseView(bool result)
        {
            ((CategoriesSelectionWithGroupingViewModel)DataContext).Close -= CloseView;
            DialogResult = result;
        }

        private void CategoriesListDataGrid_OnKeyDown(object sender, KeyEventArgs e) =>
            ((CategoriesSelectionWithGroupingViewModel)DataContext).CategoriesListDataGrid_OnKeyDown(sender, e);
    }
}
