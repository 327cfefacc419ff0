using System.Collections.Generic;
using DalsaNo.Common.ValueProviders.Interfaces;

namespace DalsaNo.Common.Filtering.Interfaces
{
    /// <summary>
    /// Tells whether an item belongs to the selection; Reset takes the filter back to its start.
    /// </summary>
    public interface IFilter<in T>
    {
        string Name { get; set; }
        string Guid { get; set; }
        bool Belongs(T item);
        void Reset();
    }

    /// <summary>
    /// Compares an element's value, read by the value provider, with a criteria value given in API form.
    /// </summary>
    public interface ICriteriaComparer<TElement, TParameter, TValue>
    {
        string Name { get; }
        bool MeetsCriteria(TElement element, IValueGeterAndSetter<TElement, TParameter, TValue> valueProvider, TValue criteria);
    }

    /// <summary>
    /// A filter on one value of the elements: the comparers it offers, the one chosen and the criteria value.
    /// </summary>
    public interface IFilterBy<TElement, TParameter, TValue> : IFilter<TElement>
    {
        List<ICriteriaComparer<TElement, TParameter, TValue>> Criterias { get; set; }
        ICriteriaComparer<TElement, TParameter, TValue> CriteriaComparer { get; set; }
        TValue Criteria { get; set; }
    }
}
