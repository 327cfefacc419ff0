using DalsaNo.Common.ValueConverter.Interfaces;

namespace DalsaNo.Common.ValueConverter.Implementations
{
    /// <summary>
    /// Leaves the value as it is.
    /// </summary>
    public class EmptyValueConverter : IValueConverter<object, object>
    {
        public object Convert(object value, bool appendUnitSymbol = true) => value;
    }

    public static class ValueConverterExtensions
    {
        /// <summary>
        /// True for a converter that is set and does some work.
        /// </summary>
        public static bool IsNotNullOrEmpty(this IValueConverter<object, object> converter) =>
            converter != null && converter is not EmptyValueConverter;
    }
}
