namespace DalsaNo.CommonControls.Filtering.Implementations.Persistance
{
    /// <summary>
    /// The stored form of one filter of a configuration, with the boolean operation that joins it
    /// to the filters before it.
    /// </summary>
    public class PersistedFilterWithBooleanOperation
    {
    }
}
