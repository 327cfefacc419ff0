namespace DalsaNo.Common.ValueChecking.Interfaces
{
    /// <summary>
    /// A check of the values the user enters.
    /// </summary>
    public interface IValueCheckForObject
    {
    }
}
