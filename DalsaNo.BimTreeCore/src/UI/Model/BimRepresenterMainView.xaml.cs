/*
 * Window for a BimRepresenterModel: the model is attached before the markup loads and is told once
 * when the window loads. Closing is cancelled while the model refuses it.
 */
using System.ComponentModel;
using System.Windows;
using DalsaNo.BimTreeCore.Models;
using DalsaNo.Wpf.Extensions.Base;

namespace DalsaNo.BimTreeCore.UI.Model;

public partial class BimRepresenterMainView
{
    public BimRepresenterMainView(BimRepresenterModel bimModel)
    {
        DataContext =  bimModel;
        Closing +=  ViewClosing;
        Loaded += MainView_Loaded;
        bimModel.Close +=  CloseView;
        InitializeComponent();
    }

    private void MainView_Loaded(object sender, RoutedEventArgs e)
    {
        ((BimRepresenterModel)DataContext).ViewLoaded();
        // Unsubscribing means ViewLoaded runs only on the first Loaded event.
        Loaded -= MainView_Loaded;
    }
    private void ViewClosing(object  sender, CancelEventArgs e)
    {
        ViewModelBaseWithUIValidation dataContext = (ViewModelBaseWithUIValidation)DataContext;
        if (!dataContext.CanClose(null))
        {
            e.Cancel = true;
            return;
        }
        // Detached before dataContext.CloseView(true) so that any Close event it raises no longer
        // reaches this window.
        dataContext.Close -=  CloseView;
        dataContext.CloseView(true);
    }
    private void CloseView(bool b)
    {
        DialogResult = b;
        ((BimRepresenterModel)DataContext).Close -= CloseView;
        Close();
    }
}
