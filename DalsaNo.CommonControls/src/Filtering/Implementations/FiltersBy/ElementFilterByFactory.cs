using System.Collections.Generic;
using Autodesk.Revit.DB;
using DalsaNo.Common.Filtering.Implementations.CriteriaComparers;
using DalsaNo.Common.Filtering.Interfaces;

namespace DalsaNo.CommonControls.Filtering.Implementations.FiltersBy
{
    /// <summary>
    /// The comparers a parameter's filter offers: yes/no ones for a yes/no spec, number ones for numbers,
    /// text ones for text and element ids (compared by name); none for a parameter without storage.
    /// </summary>
    public static class ElementFilterByFactory
    {
        public static List<ICriteriaComparer<Element, Parameter, object>> GetCriterias(StorageType storageType, ForgeTypeId spec)
        {
            if (spec == SpecTypeId.Boolean.YesNo)
                return CriteriaProvider<Element, Parameter>.GetAllYesNoCriterias();
            switch (storageType)
            {
                case StorageType.Integer:
                case StorageType.Double:
                    return CriteriaProvider<Element, Parameter>.GetAllDoubleCriteriaComparers();
                case StorageType.String:
                case StorageType.ElementId:
                    return CriteriaProvider<Element, Parameter>.GetAllStringCriteriaComparers();
                default:
                    return new List<ICriteriaComparer<Element, Parameter, object>> { new EmptyCriteriaComparer<Element, Parameter>() };
            }
        }
    }
}
