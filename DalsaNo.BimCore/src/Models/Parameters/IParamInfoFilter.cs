using DalsaNo.Common.ValueChecking.Interfaces;
using DalsaNo.Common.ValueConverter.Interfaces;
using DalsaNo.Common.ValueProviders.Interfaces;


namespace DalsaNo.BimCore.Models.Parameters
{
  /// <summary>
  /// The part of a parameter descriptor that filter building needs. BiP, ParamStorageType and Type
  /// choose the criteria, and ParameterProvider, ValueChecker and the two converters are copied
  /// into each ElementFilterBy, unless yes/no, element-id or CountBiP handling overrides them.
  /// </summary>
  public interface IParamInfoFilter
  {
    string Name { get; set; }
    Autodesk.Revit.DB.BuiltInParameter BiP { get; set; }
    string NameSource { get; }
    string Uid { get; set; }

    IValueGeterAndSetter<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter, object> ParameterProvider { get; set; }
    Autodesk.Revit.DB.StorageType ParamStorageType { get; set; }
    Autodesk.Revit.DB.ForgeTypeId Type { get; set; }
    IValueCheckForObject ValueChecker { get; set; }
    IValueConverter<object, object> ValueConverterToApi { get; set; }
    IValueConverter<object, object> ValueConverterFromApi { get; set; }
  }
}
