using System.Windows.Controls;
using DalsaNo.SmartBrowser.UI.ViewModels.Browser;

namespace DalsaNo.SmartBrowser.UI.Views.FamiliesBrowses
{
    /// <summary>The browser pane's content: the library's families and the selected family's types.</summary>
    public partial class FamiliesBrowserView : UserControl
    {
        public FamiliesBrowserView(SmartBrowserMainViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            Loaded += (sender, e) => viewModel.ViewLoaded();
        }
    }
}
