namespace DalsaNo.Common.ValueChecking.Interfaces
{
    /// <summary>
    /// Tells whether a value the user entered can be used.
    /// </summary>
    public interface IValueCheckForObject
    {
        bool IsValid(object value);
    }
}
