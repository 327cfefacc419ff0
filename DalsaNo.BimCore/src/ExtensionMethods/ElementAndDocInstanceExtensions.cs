/*
 * Helpers for ElementAndDocInstance that swallow exceptions and return null whenever a piece is
 * missing.
 */
using DalsaNo.BimCore.Models.BimElement;
using DalsaNo.BimCore.Models.Parameters;
using DalsaNo.Common.Model;

namespace DalsaNo.BimCore.ExtensionMethods
{
  public static class ElementAndDocInstanceExtensions
  {
    public static Autodesk.Revit.DB.Parameter GetParameter(this ElementAndDocInstance e, ParamInfo pi)
    {
      Autodesk.Revit.DB.Parameter P = null;
      try
      {
        // Reads the parameter through the descriptor's inner provider; a null anywhere in the
        // chain, or a provider that throws, gives null.
        P = pi?.ParameterProvider?.ParameterProvider?.Provide(e?.E);
      }
      catch { }

      return P;
    }

    public static ElementAndDocInstance AsElementAndDocInstance(this DisplayModel<IBimElement> item)
    {
      ElementAndDocInstance EDI = null;

      try
      {
        // The as cast yields null when the item holds any other IBimElement type.
        EDI = item.Value as ElementAndDocInstance;
      }
      catch { }

      return EDI;
    }
  }
}
