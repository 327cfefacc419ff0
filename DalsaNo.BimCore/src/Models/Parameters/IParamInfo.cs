using DalsaNo.Common.Filtering.Interfaces;
using DalsaNo.Common.ValueChecking.Interfaces;
using DalsaNo.Common.ValueConverter.Interfaces;
using DalsaNo.Common.ValueProviders.Interfaces;
using DalsaNo.BimCore.Enumerations;
using DalsaNo.BimCore.Enums;
using DalsaNo.BimCore.Models.BimElement;
using Autodesk.Revit.DB;

namespace DalsaNo.BimCore.Models.Parameters
{
  public interface IParamInfo : IParamInfoFilter
  {
    Parameter P { get; set; }
    string Name { get; set; }
    string NameSource { get; }
    string SourceName { get; }
    string Uid { get; set; }
    StorageType ParamStorageType { get; set; }
    ParameterValueType ValueType { get; set; }
    DisplayGroupType DisplayGroup { get; set; }
    ParameterSource Source { get; set; }
    BuiltInParameter BiP { get; set; }
    ForgeTypeId Type { get; set; }
    ForgeTypeId UT { get; set; }
    ForgeTypeId DUT { get; set; }
    ForgeTypeId BiPG { get; }
    IValueGeterAndSetter<Element, Parameter, object> ParameterProvider { get; set; }
    string Group { get; }
    string BiPgId { get; }
    bool IsShared { get; }
    bool IsReadOnly { get; set; }
    IValueCheckForObject ValueChecker { get; set; }
    IValueConverter<object, object> ValueConverterToApi { get; set; }
    IValueConverter<object, object> ValueConverterFromApi { get; set; }
    ICriteriaComparer<Element, Parameter, object> CriteriaComparer { get; set; }
    /// <summary>
    /// Reads or writes a value; by default in API form, with the unit symbol appended.
    /// </summary>
    object this[Element e, bool apiValue = true, bool appendUnitSymbol = true] { get; set; }
    object this[IBimElement e, bool apiValue = true, bool appendUnitSymbol = true] { get; set; }

    // returns true if the param is valid, the first stand if it is for Revit built in or BimParam
    // for BimParams there is test of bip name, params with the same name can be for various objects
    bool IsValidForElement(IBimElement bimElement);
  }
}
