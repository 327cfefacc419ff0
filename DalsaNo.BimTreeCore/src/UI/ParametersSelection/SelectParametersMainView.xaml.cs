/*
 * Code-behind for a modal parameter-selection window that hands loading, close permission and
 * close requests to its ViewModelBase data context.
 */
using System.ComponentModel;
using System.Windows;

using DalsaNo.Common.UI;
using DalsaNo.Wpf.Extensions.Base;
using DalsaNo.Wpf.Hack;

namespace DalsaNo.BimTreeCore.UI.ParametersSelection
{
    /// <summary>
    /// Interaction logic for SelectParametersMainView.xaml
    /// </summary>
    public partial class SelectParametersMainView : Window
    {
        public SelectParametersMainView()
        {
            PreloadHack.Load();

            Closing += ViewClosing;

            Loaded += MainView_Loaded;            
            this.InitializeComponent();
        }

        private void MainView_Loaded(object sender, RoutedEventArgs e)
        {
            WindowStateSettingsHelper.SetFormLocationByMouse(this);
            ((ViewModelBase)DataContext).ViewLoaded();
            // Unsubscribing means ViewLoaded runs once, even if WPF raises Loaded again.
            Loaded -= MainView_Loaded;
        }        

        private void ViewClosing(object sender, CancelEventArgs e)
        {
            var vmodel = (ViewModelBase)DataContext;
            if (!vmodel.CanClose())
            {                
                // Cancelling keeps the window open while the view model refuses to close.
                e.Cancel = true;
                return;
            }            
            // The Close handler is removed before the view model's CloseView runs, so a Close
            // raised by that call does not reach this window's CloseView.
            vmodel.Close -= CloseView;
            vmodel.CloseView(true);
        }
        public void CloseView(bool b)
        {
            DialogResult = b;
            ((ViewModelBase)DataContext).Close -= CloseView;            
            Close();
        }
    }
}
