/*
 * Code-behind of a WPF user control; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.Views
{
    public partial class ManageRepositoriesHorizontalView : UserControl
    {
        public ManageRepositoriesHorizontalView() => InitializeComponent();
    }
}
