namespace DalsaNo.Revit.ExcelReader.Utils
{
    /// <summary>
    /// Read-only: the interface gives no way to set the value.
    /// </summary>
    internal interface IArgument<T>
    {
        T Value { get; }
    }
}
