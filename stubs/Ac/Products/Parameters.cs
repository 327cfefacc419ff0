// Replacement for the maker's Ac.Products: key/value parameters of a product, a package or a component.
using System.Collections.Generic;

namespace Ac.Products
{
    public class Parameter
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class ParameterList : List<Parameter>
    {
        /// <summary>The value of the first parameter with the key, or null when there is none.</summary>
        public string GetValue(string key) => Find(p => p.Key == key)?.Value;
    }
}
