using DalsaNo.Common.ValueChecking.Interfaces;

namespace DalsaNo.Common.ValueChecking.Implementations
{
    /// <summary>
    /// The checker that checks nothing.
    /// </summary>
    public class EmptyValueChecker : IValueCheckForObject
    {
    }

    /// <summary>
    /// The checker of whole numbers.
    /// </summary>
    public class IntegerValueChecker : IValueCheckForObject
    {
    }

    public static class ValueCheckerExtensions
    {
        /// <summary>
        /// True for a checker that is set and does some check.
        /// </summary>
        public static bool IsNotNullOrEmpty(this IValueCheckForObject checker) =>
            checker != null && checker is not EmptyValueChecker;
    }
}
