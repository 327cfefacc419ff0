/*
 * Passes each change of the tree's selected node to the smart-select model, which selects that
 * node's elements of the active document in the host.
 */
using System.Windows;
using System.Windows.Controls;
using DalsaNo.BimTreeCore.ViewModels.BIM;

namespace DalsaNo.BimTreeCore.UI.SmartSelect.Views
{
    public partial class SmartSelectTreeView : UserControl
    {
        public SmartSelectTreeView() => InitializeComponent();

        private void Tree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) =>
            (DataContext as SmartSelectRepresenterModel)?.NodeSelected(e.NewValue);
    }
}
