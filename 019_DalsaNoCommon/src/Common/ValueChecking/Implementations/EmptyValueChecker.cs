using System.Globalization;
using DalsaNo.Common.ValueChecking.Interfaces;

namespace DalsaNo.Common.ValueChecking.Implementations
{
    /// <summary>
    /// Accepts every value.
    /// </summary>
    public class EmptyValueChecker : IValueCheckForObject
    {
        public bool IsValid(object value) => true;
    }

    /// <summary>
    /// Accepts whole numbers, given as numbers or as text.
    /// </summary>
    public class IntegerValueChecker : IValueCheckForObject
    {
        public bool IsValid(object value) =>
            value is int || value is long || long.TryParse(value?.ToString(), NumberStyles.Integer, CultureInfo.CurrentCulture, out _);
    }

    public static class ValueCheckerExtensions
    {
        /// <summary>
        /// True for a checker that is set and does some check.
        /// </summary>
        public static bool IsNonEmptyOrNull(this IValueCheckForObject checker) =>
            checker != null && checker is not EmptyValueChecker;
    }
}
