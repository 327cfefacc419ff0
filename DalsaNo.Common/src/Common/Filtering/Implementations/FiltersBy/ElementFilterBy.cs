using System.Collections.Generic;
using DalsaNo.Common.Filtering.Interfaces;
using DalsaNo.Common.ValueChecking.Interfaces;
using DalsaNo.Common.ValueConverter.Interfaces;
using DalsaNo.Common.ValueProviders.Interfaces;

namespace DalsaNo.Common.Filtering.Implementations.FiltersBy
{
    /// <summary>
    /// A filter on one value of the elements: the chosen comparer checks the value that ValueProvider
    /// reads against Criteria, which the user gives in shown form and CriteriaValueConverterToApi turns
    /// into API form. With no comparer chosen, every element belongs.
    /// </summary>
    public class ElementFilterBy<TElement, TParameter> : IFilterBy<TElement, TParameter, object>
    {
        public string Name { get; set; }
        public string Guid { get; set; }
        public List<ICriteriaComparer<TElement, TParameter, object>> Criterias { get; set; }
        public ICriteriaComparer<TElement, TParameter, object> CriteriaComparer { get; set; }
        public object Criteria { get; set; }
        public IValueGeterAndSetter<TElement, TParameter, object> ValueProvider { get; set; }
        public IValueCheckForObject CriteriaValueChecker { get; set; }
        public IValueConverter<object, object> CriteriaValueConverterToApi { get; set; }
        public IValueConverter<object, object> CriteriaValueConverterFromApi { get; set; }

        public bool Belongs(TElement item)
        {
            if (CriteriaComparer == null)
                return true;
            var criteria = CriteriaValueConverterToApi != null ? CriteriaValueConverterToApi.Convert(Criteria) : Criteria;
            return CriteriaComparer.MeetsCriteria(item, ValueProvider, criteria);
        }

        public void Reset()
        {
            CriteriaComparer = null;
            Criteria = null;
        }
    }
}
