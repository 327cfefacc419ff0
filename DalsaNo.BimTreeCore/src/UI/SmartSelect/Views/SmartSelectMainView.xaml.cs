using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;


using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using DalsaNo.BimCore.Models.BimElement;
using DalsaNo.Wpf.Extensions.Base;
using DalsaNo.BimTreeCore.ViewModels.BIM;

namespace DalsaNo.BimTreeCore.UI.SmartSelect.Views
{
    /// <summary>
    /// Interaction logic for SmartSelectMainView.xaml
    /// </summary>
    public partial class SmartSelectMainView : Page, IDockablePaneProvider
    {
        /// <summary>
        /// Hosted as a dockable pane; the view model is attached later through SetModel, so
        /// DataContext can still be null when Loaded fires.
        /// </summary>
        public SmartSelectMainView()
        {
            // Subscribed before InitializeComponent so the first Loaded is not missed; the handler
            // removes itself, so ViewLoaded runs from here at most once.
            Loaded += MainView_Loaded;

            this.InitializeComponent();
        }

        public void SetModel(SmartSelectRepresenterModel bimModel)
        {
            DataContext = bimModel;
            // With no parent view the model is started right away, because Loaded may already have
            // fired; a Loaded still to come then does not start it again.
            if(bimModel.ParentView == null)
            {
                Loaded -= MainView_Loaded;
                ((SmartSelectRepresenterModel)DataContext).ViewLoaded();
            }
        }

        private void MainView_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire before SetModel, in which case there is no model to start yet.
            if ((SmartSelectRepresenterModel)DataContext != null)
                ((SmartSelectRepresenterModel)DataContext).ViewLoaded();
            Loaded -= MainView_Loaded;
        }

        private void ViewClosing(object sender, CancelEventArgs e)
        {
            var s = (ViewModelBaseWithUIValidation)DataContext;
            if (!s.CanClose())
            {
                e.Cancel = true;
                return;
            }
            s.Close -= CloseView;
            s.CloseView(true);
        }

        private void CloseView(bool b)
        {
            ((SmartSelectRepresenterModel)DataContext).Close -= CloseView;
        }

        /// <summary>
        /// Called by Revit when the pane is registered; these values only set the first state, and
        /// the user can move or resize the pane after that.
        /// </summary>
        public void SetupDockablePane(DockablePaneProviderData data)
        {
            // Set view as content of dockable pane.
            data.FrameworkElement = this;
            // Dimensions of dockable pane.
            data.FrameworkElement.Height = 500;
            data.FrameworkElement.Width = 500;
            // Default state when pane is shown will be floating.
            data.InitialState.DockPosition = DockPosition.Floating;
            // Floating position and size of pane.
            var floatingRectangle = new Rectangle(100, 100, 700 , 520);
            data.InitialState.SetFloatingRectangle(floatingRectangle);
            // Do not show it by default.
            data.VisibleByDefault = false;
        }
    }
}
