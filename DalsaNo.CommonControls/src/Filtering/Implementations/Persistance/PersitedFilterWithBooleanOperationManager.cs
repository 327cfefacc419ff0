using System.Linq;
using DalsaNo.CommonControls.UI;

namespace DalsaNo.CommonControls.Filtering.Implementations.Persistance
{
    /// <summary>Moves a filter of a filtering view to and from its stored form.</summary>
    public static class PersitedFilterWithBooleanOperationManager<TElement, TParameter>
    {
        /// <summary>
        /// Shows the stored filter: the offered filter of its GUID, that filter's comparer of its name,
        /// its criteria and operation. No stored filter, or one whose filter is not offered, leaves the
        /// filter empty.
        /// </summary>
        public static void SetValuesByConfig(FilterWithBooleanOperationViewModel<TElement, TParameter, object> filter, PersistedFilterWithBooleanOperation persisted)
        {
            filter.Filter = persisted == null ? null : filter.AvailableFilters.FirstOrDefault(f => f.Guid == persisted.FilterGuid);
            filter.CriteriaComparer = filter.Filter?.Criterias?.FirstOrDefault(c => c.Name == persisted.CriteriaComparerName);
            filter.Criteria = filter.Filter == null ? null : persisted.Criteria;
            filter.Operation = persisted?.Operation ?? BooleanOperation.And;
        }

        /// <summary>The stored form of the filter; null when no filter is chosen.</summary>
        public static PersistedFilterWithBooleanOperation Convert(FilterWithBooleanOperationViewModel<TElement, TParameter, object> filter) =>
            filter.Filter == null ? null : new PersistedFilterWithBooleanOperation
            {
                FilterGuid = filter.Filter.Guid,
                CriteriaComparerName = filter.CriteriaComparer?.Name,
                Criteria = filter.Criteria?.ToString(),
                Operation = filter.Operation
            };
    }
}
