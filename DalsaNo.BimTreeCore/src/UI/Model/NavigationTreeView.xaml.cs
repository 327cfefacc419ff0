/*
 * Hands each change of the tree's selected node to the representer model, which publishes that
 * node's elements for the grid.
 */
using System.Windows;
using System.Windows.Controls;
using DalsaNo.BimTreeCore.Models;

namespace DalsaNo.BimTreeCore.UI.Model
{
    public partial class NavigationTreeView : UserControl
    {
        public NavigationTreeView() => InitializeComponent();

        private void Tree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) =>
            (DataContext as BimRepresenterModel)?.NodeSelected(e.NewValue);
    }
}
