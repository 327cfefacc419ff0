/*
 * Sets up both grids of the nested Items control in code, and in the same way, so that the offered
 * and chosen lists look alike and keep their highlighted item in step with the data context.
 */
using System.Windows.Controls;
using System.Windows.Data;

namespace DalsaNo.BimTreeCore.UI.ParametersSelection
{
    /// <summary>Binds the two grids of the items view to the offered and chosen items.</summary>
    public partial class SelectedParameterView : UserControl
    {
        public SelectedParameterView()
        {
            InitializeComponent();
            // The offered items fill the first grid, and the one highlighted there is written back
            // to HighlightedAvailable.
            Bind(Items.AvailableParametersDatagrid, "AvailableItems", "HighlightedAvailable");
            Bind(Items.SelectedParametersDatagrid, "SelectedItems", "HighlightedSelected");
        }

        private static void Bind(DataGrid grid, string items, string highlighted)
        {
            // Without this, columns would also be generated beside the single Parameter column
            // added below.
            grid.AutoGenerateColumns = false;
            grid.IsReadOnly = true;
            grid.Columns.Add(new DataGridTextColumn { Header = "Parameter", Binding = new Binding("Display"), Width = new DataGridLength(1, DataGridLengthUnitType.Star) });
            grid.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(items));
            grid.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new Binding(highlighted) { Mode = BindingMode.TwoWay });
        }
    }
}
