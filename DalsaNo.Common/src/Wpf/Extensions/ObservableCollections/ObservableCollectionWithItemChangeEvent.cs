using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace DalsaNo.Wpf.Extensions.ObservableCollections
{
    /// <summary>
    /// Observable collection that also reports the property changes of the items it holds
    /// (the sender is the item).
    /// </summary>
    public class ObservableCollectionWithItemChangeEvent<T> : ObservableCollection<T> where T : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler ItemPropertyChanged;

        /// <summary>
        /// Subscriptions follow the items: removed ones are unhooked and added ones hooked before
        /// listeners hear of the change. An item added twice is hooked twice and reports each
        /// change twice.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (T item in e.OldItems)
                    item.PropertyChanged -= OnItemPropertyChanged;
            if (e.NewItems != null)
                foreach (T item in e.NewItems)
                    item.PropertyChanged += OnItemPropertyChanged;
            base.OnCollectionChanged(e);
        }

        /// <summary>
        /// Clear raises Reset with no OldItems, so the items must be unhooked here, before they are
        /// removed.
        /// </summary>
        protected override void ClearItems()
        {
            foreach (var item in Items)
                item.PropertyChanged -= OnItemPropertyChanged;
            base.ClearItems();
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ItemPropertyChanged?.Invoke(sender, e);
        }
    }
}
