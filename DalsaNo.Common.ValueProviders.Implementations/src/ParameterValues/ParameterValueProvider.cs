using System;
using System.Globalization;
using DalsaNo.Common.ValueProviders.Interfaces;
using Autodesk.Revit.DB;

namespace DalsaNo.Common.ValueProviders.Implementations.ParameterValues
{
    /// <summary>
    /// Finds an element's parameter: the built-in one when given, else the first one with the name.
    /// </summary>
    public class ParameterProvider : IValueProvider<Element, Parameter>
    {
        private readonly string _name;
        private readonly BuiltInParameter _builtIn;

        public ParameterProvider(string name, BuiltInParameter builtIn = BuiltInParameter.INVALID)
        {
            _name = name;
            _builtIn = builtIn;
        }

        public Parameter Provide(Element element) =>
            element == null ? null : _builtIn != BuiltInParameter.INVALID ? element.get_Parameter(_builtIn) : element.LookupParameter(_name);
    }

    /// <summary>
    /// Reads and writes the value of the parameter found by ParameterProvider, in API form: a string,
    /// int, double (internal units) or ElementId, as its storage type says. No parameter reads as null.
    /// </summary>
    public class ParameterValueProvider : IValueGeterAndSetter<Element, Parameter, object>
    {
        public ParameterValueProvider(IValueProvider<Element, Parameter> parameterProvider)
        {
            ParameterProvider = parameterProvider;
        }

        public IValueProvider<Element, Parameter> ParameterProvider { get; set; }

        public object Provide(Element element)
        {
            var p = ParameterProvider.Provide(element);
            switch (p?.StorageType)
            {
                case StorageType.String: return p.AsString();
                case StorageType.Integer: return p.AsInteger();
                case StorageType.Double: return p.AsDouble();
                case StorageType.ElementId: return p.AsElementId();
                default: return null;
            }
        }

        /// <summary>
        /// The value is turned into the parameter's storage type first; a missing or read-only
        /// parameter, or a value of another kind, throws.
        /// </summary>
        public void SetValue(Element element, object value)
        {
            var p = ParameterProvider.Provide(element) ?? throw new InvalidOperationException("The element has no such parameter.");
            bool done;
            switch (p.StorageType)
            {
                case StorageType.String: done = p.Set(System.Convert.ToString(value, CultureInfo.InvariantCulture)); break;
                case StorageType.Integer: done = p.Set(System.Convert.ToInt32(value, CultureInfo.InvariantCulture)); break;
                case StorageType.Double: done = p.Set(System.Convert.ToDouble(value, CultureInfo.InvariantCulture)); break;
                case StorageType.ElementId: done = p.Set(value as ElementId ?? new ElementId(System.Convert.ToInt64(value, CultureInfo.InvariantCulture))); break;
                default: done = false; break;
            }
            if (!done)
                throw new InvalidOperationException($"The parameter {p.Definition.Name} cannot be set.");
        }
    }
}
