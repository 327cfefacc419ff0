using System;
using DalsaNo.Common.Filtering.Interfaces;
using DalsaNo.Common.ValueProviders.Interfaces;

namespace DalsaNo.Common.Filtering.Implementations.CriteriaComparers
{
    /// <summary>
    /// A named rule that compares the element's value with the criteria value.
    /// </summary>
    public class CriteriaComparer<TElement, TParameter> : ICriteriaComparer<TElement, TParameter, object>
    {
        private readonly Func<object, object, bool> _meets;

        public CriteriaComparer(string name, Func<object, object, bool> meets)
        {
            Name = name;
            _meets = meets;
        }

        public string Name { get; }

        /// <summary>
        /// A value that cannot be read or compared does not meet the criteria.
        /// </summary>
        public bool MeetsCriteria(TElement element, IValueGeterAndSetter<TElement, TParameter, object> valueProvider, object criteria)
        {
            try
            {
                return _meets(valueProvider.Provide(element), criteria);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override string ToString() => Name;
    }

    /// <summary>
    /// No criteria: every element meets it.
    /// </summary>
    public class EmptyCriteriaComparer<TElement, TParameter> : ICriteriaComparer<TElement, TParameter, object>
    {
        public string Name => "";

        public bool MeetsCriteria(TElement element, IValueGeterAndSetter<TElement, TParameter, object> valueProvider, object criteria) => true;
    }

    public static class CriteriaComparerExtensions
    {
        /// <summary>
        /// True for a comparer that is set and compares something.
        /// </summary>
        public static bool IsNotNullOrEmpty<TElement, TParameter>(this ICriteriaComparer<TElement, TParameter, object> comparer) =>
            comparer != null && comparer is not EmptyCriteriaComparer<TElement, TParameter>;
    }
}
