namespace DalsaNo.CommonControls.Filtering.Implementations.Persistance
{
    /// <summary>
    /// The stored form of one filter of a configuration, with the boolean operation that joins it
    /// to the filters before it: the filter's GUID, the comparer's name and the criteria value.
    /// </summary>
    public class PersistedFilterWithBooleanOperation
    {
        public string FilterGuid { get; set; }
        public string CriteriaComparerName { get; set; }
        public string Criteria { get; set; }
        public BooleanOperation Operation { get; set; }
    }

    public enum BooleanOperation
    {
        And,
        Or
    }
}
