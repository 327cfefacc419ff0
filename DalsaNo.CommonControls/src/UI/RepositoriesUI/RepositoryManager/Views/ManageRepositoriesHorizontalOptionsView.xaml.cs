/*
 * Code-behind of a WPF user control; its constructor only loads the layout from XAML.
 */
using System.Windows.Controls;

namespace DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.Views
{
    public partial class ManageRepositoriesHorizontalOptionsView : UserControl
    {
        public ManageRepositoriesHorizontalOptionsView() => InitializeComponent();
    }
}
