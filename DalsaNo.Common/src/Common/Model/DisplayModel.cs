using DalsaNo.Wpf.Extensions.Base;

namespace DalsaNo.Common.Model
{
    /// <summary>
    /// An item as a list shows it: a key, the text shown and the item itself.
    /// </summary>
    public class DisplayModel<T> : BindableBase
    {
        public DisplayModel(string key, string display, T value)
        {
            Key = key;
            Display = display;
            Value = value;
        }

        public string Key { get; }
        public string Display { get; }
        public T Value { get; }

        public override string ToString() => Display;
    }
}
