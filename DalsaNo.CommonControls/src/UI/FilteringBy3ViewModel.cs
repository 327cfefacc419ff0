/*
 * Holds the editable state of filters chosen from a shared list of offered filters. Each
 * FilterWithBooleanOperationViewModel keeps a chosen filter, a comparer, a criteria value and a
 * joining operation, and every setter goes through SetProperty of BindableBase.
 * FilteringBy3ViewModel can be built only through its static factory, which creates three such
 * filters over the same offered list. PersitedFilterWithBooleanOperationManager reads and writes
 * these four values for the object-valued form.
 */
using System.Collections.Generic;
using DalsaNo.Common.Filtering.Interfaces;
using DalsaNo.CommonControls.Filtering.Implementations.Persistance;
using DalsaNo.Wpf.Extensions.Base;

namespace DalsaNo.CommonControls.UI
{
    /// <summary>
    /// One filter of a filtering view: the filter chosen from those offered (one per parameter), its
    /// comparer and criteria value, and the boolean operation that joins it to the filters before it.
    /// </summary>
    public class FilterWithBooleanOperationViewModel<TElement, TParameter, TValue> : BindableBase
    {
        private IFilterBy<TElement, TParameter, TValue> _filter;
        private ICriteriaComparer<TElement, TParameter, TValue> _criteriaComparer;
        private TValue _criteria;
        /// <summary>
        /// Until it is set, this is And, the enum's first member with value 0, so a new filter
        /// joins with And.
        /// </summary>
        private BooleanOperation _operation;

        public FilterWithBooleanOperationViewModel(List<IFilterBy<TElement, TParameter, TValue>> availableFilters)
        {
            // A null list becomes an empty one, so AvailableFilters is never null and a lookup
            // over it, as in SetValuesByConfig, needs no null check.
            AvailableFilters = availableFilters ?? new List<IFilterBy<TElement, TParameter, TValue>>();
        }

        public List<IFilterBy<TElement, TParameter, TValue>> AvailableFilters { get; }

        /// <summary>
        /// Setting Filter leaves CriteriaComparer and Criteria as they were, so callers set them
        /// afterwards, as SetValuesByConfig does.
        /// </summary>
        public IFilterBy<TElement, TParameter, TValue> Filter
        {
            get { return _filter; }
            set { SetProperty(ref _filter, value); }
        }

        public ICriteriaComparer<TElement, TParameter, TValue> CriteriaComparer
        {
            get { return _criteriaComparer; }
            set { SetProperty(ref _criteriaComparer, value); }
        }

        public TValue Criteria
        {
            get { return _criteria; }
            set { SetProperty(ref _criteria, value); }
        }

        public BooleanOperation Operation
        {
            get { return _operation; }
            set { SetProperty(ref _operation, value); }
        }
    }

    /// <summary>Three filters, each chosen from the same filters offered.</summary>
    public class FilteringBy3ViewModel<TElement, TParameter, TValue> : BindableBase
    {
        /// <summary>
        /// The constructor is private, so instances come only from ConstructFilteringViewModel.
        /// </summary>
        private FilteringBy3ViewModel(List<IFilterBy<TElement, TParameter, TValue>> availableFilters)
        {
            // When the list is not null, all three filters hold the same list instance, so a
            // change to it shows in every AvailableFilters; a null list gives each filter its own
            // empty one.
            Filter1 = new FilterWithBooleanOperationViewModel<TElement, TParameter, TValue>(availableFilters);
            Filter2 = new FilterWithBooleanOperationViewModel<TElement, TParameter, TValue>(availableFilters);
            Filter3 = new FilterWithBooleanOperationViewModel<TElement, TParameter, TValue>(availableFilters);
        }

        public FilterWithBooleanOperationViewModel<TElement, TParameter, TValue> Filter1 { get; }
        public FilterWithBooleanOperationViewModel<TElement, TParameter, TValue> Filter2 { get; }
        public FilterWithBooleanOperationViewModel<TElement, TParameter, TValue> Filter3 { get; }

        public static FilteringBy3ViewModel<TElement, TParameter, TValue> ConstructFilteringViewModel(List<IFilterBy<TElement, TParameter, TValue>> availableFilters) =>
            new FilteringBy3ViewModel<TElement, TParameter, TValue>(availableFilters);
    }
}
