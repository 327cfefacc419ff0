/*
 * Two IBimElement filters over one parameter: one keeps elements that lack the parameter, the
 * other compares the parameter's value with a criterion. Neither keeps state between calls, so
 * Reset does nothing.
 */
using DalsaNo.BimCore.Models.BimElement;
using DalsaNo.Common.Filtering.Interfaces;
using DalsaNo.Common.ValueConverter.Interfaces;
using DalsaNo.Common.ValueProviders.Interfaces;

using System;
using System.Text;

namespace DalsaNo.BimCore.Filtering
{
  public class NullParameterIBimElemFilter : IFilter<IBimElement>
  {
    public string Name { get; set; }
    public string Guid { get; set; }

    public IValueProvider<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter> ValueProvider { get; set; }

    public NullParameterIBimElemFilter(IValueProvider<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter> valueProvider)
    {
      ValueProvider = valueProvider;
    }

    public bool Belongs(IBimElement item)
    {
      try
      {
        // True only when the provider finds no parameter on the element; any exception, such as an
        // unset provider, leaves the element out.
        return ValueProvider.Provide(item?.E) == null;
      }
      catch { }

      return false;
    }

    public void Reset()
    {
    }
  }

  public class ParameterValueIBimElemFilter : IFilter<IBimElement>
  {
    public string Name { get; set; }
    public string Guid { get; set; }

    public object Criteria { get; set; }

    public IValueGeterAndSetter<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter, object> ValueProvider { get; set; }
    public ICriteriaComparer<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter, object> CriteriaComparer { get; set; }
    public IValueConverter<object, object> CriteriaValueConverterToApi { get; set; }

    public bool Belongs(IBimElement item)
    {
      // With no comparer the element passes, and ?. also skips the argument, so Criteria is not
      // converted; otherwise Criteria goes through the to-API converter, with true as its flag,
      // before the comparison.
      return CriteriaComparer?.MeetsCriteria(item.E, ValueProvider, CriteriaValueConverterToApi.Convert(Criteria, true)) ?? true;
    }

    public void Reset()
    {
    }
  }
}
