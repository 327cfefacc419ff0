using System.Collections.Generic;
using System.Collections.Specialized;
using DalsaNo.Wpf.Extensions.Base;

namespace DalsaNo.Wpf.Extensions.ObservableCollections
{
    /// <summary>
    /// Collection of bindable items that raises CollectionChanged (Replace) when an item's property
    /// changes, so views bound to the collection refresh that item.
    /// </summary>
    public class TrulyObservableCollectionBindableBase<T> : ObservableCollectionWithItemChangeEvent<T> where T : BindableBase
    {
        public TrulyObservableCollectionBindableBase(IEnumerable<T> items)
        {
            foreach (var item in items)
                Add(item);
            ItemPropertyChanged += (sender, e) => OnCollectionChanged(
                new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, sender, sender, IndexOf((T)sender)));
        }
    }
}
