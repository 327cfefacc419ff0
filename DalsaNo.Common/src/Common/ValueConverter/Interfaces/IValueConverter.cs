namespace DalsaNo.Common.ValueConverter.Interfaces
{
    /// <summary>
    /// Converts a value between the API form and the form shown to the user; appendUnitSymbol only
    /// matters for a conversion to the shown form.
    /// </summary>
    public interface IValueConverter<in TIn, out TOut>
    {
        TOut Convert(TIn value, bool appendUnitSymbol = true);
    }
}
