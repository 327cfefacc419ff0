/*
 * Builds the element filters a user can choose from for a set of parameter descriptors. Provide is
 * a lazy iterator: it first yields an empty filter, then one ElementFilterBy per descriptor,
 * taking criteria, value provider, checker and converters from the descriptor and then overriding
 * them for yes/no, element-id and CountBiP parameters. Nothing is built until the result is
 * enumerated, and each enumeration builds new filter objects, while the criteria lists held in
 * fields are shared by reference among them.
 */
using DalsaNo.BimCore.Models.Parameters;
using DalsaNo.Common.Filtering.Implementations.CriteriaComparers;
using DalsaNo.Common.Filtering.Implementations.FiltersBy;
using DalsaNo.Common.Filtering.Interfaces;
using DalsaNo.Common.ValueChecking.Implementations;
using DalsaNo.Common.ValueChecking.Interfaces;
using DalsaNo.Common.ValueConverter.Implementations;
using DalsaNo.Common.ValueConverter.Interfaces;
using DalsaNo.Common.ValueProviders.Implementations.ParameterValues.String;
using DalsaNo.Common.ValueProviders.Interfaces;
using DalsaNo.BimCore.ExtensionMethods;
using DalsaNo.CommonControls.Filtering.Implementations.FiltersBy;
using DalsaNo.ElementExtentions;

using System.Collections.Generic;

namespace DalsaNo.BimCore.Filtering
{
  public class AvailableFiltersByParamInfoProvider : IValueProvider<IEnumerable<IParamInfoFilter>, IEnumerable<IFilterBy<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter, object>>>
  {
    private const Autodesk.Revit.DB.BuiltInParameter CountBiP = (Autodesk.Revit.DB.BuiltInParameter)(-1002100);

    private DocumentContainer _docH;
    private List<ICriteriaComparer<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter, object>> _emptyCriterias = new List<ICriteriaComparer<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter, object>> { new EmptyCriteriaComparer<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>() };
    /// <summary>
    /// Built once per provider and handed by reference to every enumeration filter, so they all
    /// share this one list.
    /// </summary>
    private List<ICriteriaComparer<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter, object>> _stringCriterias = CriteriaProvider<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>.GetAllStringCriteriaComparers();
    private List<ICriteriaComparer<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter, object>> _doubleCriterias = CriteriaProvider<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>.GetAllDoubleCriteriaComparers();
    private List<ICriteriaComparer<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter, object>> _booleanCriterias = CriteriaProvider<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>.GetAllYesNoCriterias();


    public AvailableFiltersByParamInfoProvider(DocumentContainer docH)
    {
      _docH = docH;
    }

    public IEnumerable<IFilterBy<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter, object>> Provide(IEnumerable<IParamInfoFilter> parameters)
    {
      // Yielded before the null check, so even a null or empty parameter list gives exactly one
      // filter.
      yield return new EmptyFilterBy<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>();

      // One pass-through converter and checker per enumeration, shared by every filter that gets
      // the pass-through settings below.
      IValueConverter<object, object> emptyValueConverter = new EmptyValueConverter();
      IValueCheckForObject emptyCheck = new EmptyValueChecker();

      if (parameters != null)
      {
        foreach (var p in parameters)
        {
          ElementFilterBy<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter> filter = null;


          // create filter from available types
          if (p.BiP.IsEnumerable(out var enType))

          // strings as values provider - strings are available for enumeration bips because we need to compare enumnerations by its visual values, not its api values
          {
            // Enumeration values are matched as text, so only string criteria apply and criteria
            // values pass through unconverted.
            filter = new ElementFilterBy<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>()
            {
              Name = p.NameSource,
              Guid = p.Uid,
              Criterias = _stringCriterias,
              ValueProvider = new StringAsValueProviders(p.ParameterProvider.ParameterProvider),
              CriteriaValueChecker = emptyCheck,
              CriteriaValueConverterToApi = emptyValueConverter,
              CriteriaValueConverterFromApi = emptyValueConverter,
            };
          }
          else
          {
            // Other parameters get criteria chosen by storage and spec type, along with the
            // descriptor's own provider, checker and converters.
            filter = new ElementFilterBy<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>()
            {
              Name = p.NameSource,
              Guid = p.Uid,
              Criterias = GetAvailableCriterias(p),
              ValueProvider = p.ParameterProvider,
              CriteriaValueChecker = p.ValueChecker,
              CriteriaValueConverterToApi = p.ValueConverterToApi,
              CriteriaValueConverterFromApi = p.ValueConverterFromApi
            };
          }

          // filter is always assigned by one of the branches above, so this check only guards later
          // edits.
          if (filter != null)
          {
            // yes/no handling - criteria 1/2
            if (p.Type == Autodesk.Revit.DB.SpecTypeId.Boolean.YesNo)
            {
              // Yes/no parameters keep their criteria but drop the descriptor's checker and
              // converters, so criteria values reach the comparer as entered.
              filter.CriteriaValueChecker = emptyCheck;
              filter.CriteriaValueConverterToApi = emptyValueConverter;
              filter.CriteriaValueConverterFromApi = emptyValueConverter;
            }

            // element id handling
            if (p.ParamStorageType == Autodesk.Revit.DB.StorageType.ElementId && p.BiP != CountBiP)
            {
              // Element-id parameters other than CountBiP are read as text; this runs after the
              // branches above, so it also replaces the provider of an enumeration filter.
              filter.ValueProvider = new StringAsValueProviders(p.ParameterProvider.ParameterProvider);
              filter.CriteriaValueChecker = emptyCheck;
              filter.CriteriaValueConverterToApi = emptyValueConverter;
              filter.CriteriaValueConverterFromApi = emptyValueConverter;
            }

            if (p.BiP == CountBiP)
            {
              // Criteria values for CountBiP must be integers; its criteria come from integer
              // storage in GetAvailableCriterias, while its value provider stays the descriptor's
              // own.
              filter.CriteriaValueChecker = new DalsaNo.Common.ValueChecking.Implementations.IntegerValueChecker();
              filter.CriteriaValueConverterToApi = emptyValueConverter;
              filter.CriteriaValueConverterFromApi = emptyValueConverter;
            }

            // Each descriptor yields exactly one filter, after the empty one.
            yield return filter;
          }
        }
      }
    }

    private List<ICriteriaComparer<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter, object>> GetAvailableCriterias(IParamInfoFilter param)
    {
      // CountBiP gets Integer storage whatever storage it reports; every other parameter uses its
      // own storage and spec type.
      if (param.BiP == CountBiP)
        return ElementFilterByFactory.GetCriterias(Autodesk.Revit.DB.StorageType.Integer, param.Type); // this is just for count of elements filtering
      else
        return ElementFilterByFactory.GetCriterias(param.ParamStorageType, param.Type);
    }
  }
}
