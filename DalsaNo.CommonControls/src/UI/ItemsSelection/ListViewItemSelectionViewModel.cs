using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using DalsaNo.Common.Model;
using DalsaNo.Wpf.Extensions.Base;

namespace DalsaNo.CommonControls.UI.ItemsSelection
{
    /// <summary>
    /// Two lists of items: those offered and those chosen, in the user's order. Add moves the item
    /// highlighted in the offered list to the chosen ones, Remove moves the highlighted chosen item
    /// back. With removeSelectedFromAvailable, a chosen item is not offered again; the comparer, when
    /// given, orders the offered list; the last argument shows or hides the chosen list's extra column.
    /// </summary>
    public class ListViewItemSelectionViewModel<T> : BindableBase
    {
        private readonly bool _removeSelectedFromAvailable;
        private readonly IComparer<DisplayModel<T>> _availableOrder;
        private DisplayModel<T> _highlightedAvailable;
        private DisplayModel<T> _highlightedSelected;

        public ListViewItemSelectionViewModel(List<DisplayModel<T>> availableItems, List<DisplayModel<T>> selectedItems,
            bool removeSelectedFromAvailable = true, IComparer<DisplayModel<T>> availableOrder = null,
            Visibility extraColumnVisibility = Visibility.Visible)
        {
            _removeSelectedFromAvailable = removeSelectedFromAvailable;
            _availableOrder = availableOrder;
            ExtraColumnVisibility = extraColumnVisibility;
            SelectedItems = new ObservableCollection<DisplayModel<T>>(selectedItems ?? new List<DisplayModel<T>>());
            AvailableItems = new ObservableCollection<DisplayModel<T>>(Order((availableItems ?? new List<DisplayModel<T>>())
                .Where(a => !_removeSelectedFromAvailable || !SelectedItems.Any(s => s.Key == a.Key))));
            AddCommand = new RelayCommandWithRS(_ => Move(HighlightedAvailable, AvailableItems, SelectedItems), _ => HighlightedAvailable != null);
            RemoveCommand = new RelayCommandWithRS(_ => Move(HighlightedSelected, SelectedItems, AvailableItems), _ => HighlightedSelected != null);
        }

        /// <summary>A Visibility, kept as object so the model also loads where WPF is missing.</summary>
        public object ExtraColumnVisibility { get; }
        public ObservableCollection<DisplayModel<T>> AvailableItems { get; }
        public ObservableCollection<DisplayModel<T>> SelectedItems { get; }
        public RelayCommand AddCommand { get; }
        public RelayCommand RemoveCommand { get; }

        public DisplayModel<T> HighlightedAvailable
        {
            get => _highlightedAvailable;
            set => SetProperty(ref _highlightedAvailable, value);
        }

        public DisplayModel<T> HighlightedSelected
        {
            get => _highlightedSelected;
            set => SetProperty(ref _highlightedSelected, value);
        }

        private void Move(DisplayModel<T> item, ObservableCollection<DisplayModel<T>> from, ObservableCollection<DisplayModel<T>> to)
        {
            if (item == null)
                return;
            if (from == SelectedItems || _removeSelectedFromAvailable)
                from.Remove(item);
            if (to == SelectedItems || !to.Any(x => x.Key == item.Key))
                to.Add(item);
            if (to == AvailableItems && _availableOrder != null)
            {
                var ordered = Order(AvailableItems.ToList());
                AvailableItems.Clear();
                foreach (var x in ordered)
                    AvailableItems.Add(x);
            }
        }

        private IEnumerable<DisplayModel<T>> Order(IEnumerable<DisplayModel<T>> items) =>
            _availableOrder == null ? items.ToList() : items.OrderBy(x => x, _availableOrder).ToList();
    }
}
