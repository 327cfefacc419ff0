using System.Collections.Generic;
using DalsaNo.Common.Filtering.Implementations.CriteriaComparers;
using DalsaNo.Common.Filtering.Interfaces;

namespace DalsaNo.Common.Filtering.Implementations.FiltersBy
{
    /// <summary>
    /// The "no filter" choice: every element belongs.
    /// </summary>
    public class EmptyFilterBy<TElement, TParameter> : IFilterBy<TElement, TParameter, object>
    {
        public string Name { get; set; } = "";
        public string Guid { get; set; } = "";
        /// <summary>
        /// The one offered comparer is the empty one, which every element meets.
        /// </summary>
        public List<ICriteriaComparer<TElement, TParameter, object>> Criterias { get; set; } =
            new List<ICriteriaComparer<TElement, TParameter, object>> { new EmptyCriteriaComparer<TElement, TParameter>() };
        /// <summary>
        /// Stored but ignored by Belongs.
        /// </summary>
        public ICriteriaComparer<TElement, TParameter, object> CriteriaComparer { get; set; }
        public object Criteria { get; set; }

        public bool Belongs(TElement item) => true;

        /// <summary>
        /// There is nothing to reset; Criterias keeps its one empty comparer.
        /// </summary>
        public void Reset()
        {
        }
    }
}
