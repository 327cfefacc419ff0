using System;
using DalsaNo.Common.ValueProviders.Interfaces;
using Autodesk.Revit.DB;

namespace DalsaNo.Common.ValueProviders.Implementations.ParameterValues.String
{
    /// <summary>
    /// Reads a parameter's value as the host shows it (for an element id, the element's name), so that
    /// enumerations and element ids are compared by what the user sees. It does not write.
    /// </summary>
    public class StringAsValueProviders : IValueGeterAndSetter<Element, Parameter, object>
    {
        public StringAsValueProviders(IValueProvider<Element, Parameter> parameterProvider)
        {
            ParameterProvider = parameterProvider;
        }

        public IValueProvider<Element, Parameter> ParameterProvider { get; set; }

        public object Provide(Element element) => ParameterProvider.Provide(element)?.AsValueString();

        public void SetValue(Element element, object value) =>
            throw new NotSupportedException("A value shown as text is not written back.");
    }
}
