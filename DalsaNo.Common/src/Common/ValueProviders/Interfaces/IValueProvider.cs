using System.Threading.Tasks;

namespace DalsaNo.Common.ValueProviders.Interfaces
{
    /// <summary>
    /// Gives a value for an item.
    /// </summary>
    public interface IValueProvider<in TItem, out TValue>
    {
        TValue Provide(TItem item);
    }

    /// <summary>
    /// Gives a value that needs no input.
    /// </summary>
    public interface IProvider<out TValue>
    {
        TValue Provide();
    }

    /// <summary>
    /// Gives a value that needs no input, without blocking the caller.
    /// </summary>
    public interface IProviderAsync<TValue>
    {
        Task<TValue> ProvideAsync();
    }

    /// <summary>
    /// Reads and writes an element's value through the parameter that ParameterProvider finds on it.
    /// </summary>
    public interface IValueGeterAndSetter<TElement, TParameter, TValue> : IValueProvider<TElement, TValue>
    {
        IValueProvider<TElement, TParameter> ParameterProvider { get; set; }
        void SetValue(TElement element, TValue value);
    }
}
