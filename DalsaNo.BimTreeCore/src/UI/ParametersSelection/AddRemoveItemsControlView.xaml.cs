/*
 * Only loads the markup of the add-and-remove items control.
 */
using System.Windows.Controls;

namespace DalsaNo.BimTreeCore.UI.ParametersSelection
{
    public partial class AddRemoveItemsControlView : UserControl
    {
        public AddRemoveItemsControlView() => InitializeComponent();
    }
}
