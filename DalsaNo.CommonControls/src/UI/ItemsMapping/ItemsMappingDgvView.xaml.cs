/*
 * WPF user control code-behind whose constructor builds the content declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalsaNo.CommonControls.UI.ItemsMapping {
    /// <summary>
    /// Interaction logic for ItemsMappingDgvView.xaml
    /// </summary>
    public partial class ItemsMappingDgvView : UserControl {
        public ItemsMappingDgvView() : base() {
            // Named XAML elements stay null until this call returns.
            InitializeComponent();
        }
    }
}
