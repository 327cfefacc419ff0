/*
 * Keeps the list model it is given and offers two commands that close the view, OK with a true
 * result and Close with false; both ignore the command parameter.
 */
using DalsaNo.CommonControls.UI.ItemsSelection;
using DalsaNo.Wpf.Extensions.Base;

namespace DalsaNo.BimTreeCore.Models.SimpleItemsSelect
{
    /// <summary>The items-selection window's model: its two lists, and OK or cancel to close it.</summary>
    public class SelectItemsMainViewModel<T> : ViewModelBase
    {
        public SelectItemsMainViewModel(ListViewItemSelectionViewModel<T> availableItemsVM)
        {
            AvailableItemsVM = availableItemsVM;
            OkCommand = new RelayCommand(_ => CloseView(true));
            CloseCommand = new RelayCommand(_ => CloseView(false));
        }

        public ListViewItemSelectionViewModel<T> AvailableItemsVM { get; }
        public RelayCommand OkCommand { get; }
        public RelayCommand CloseCommand { get; }
    }
}
