using System.Collections.Generic;
using System.ComponentModel;
using DalsaNo.CommonControls.Filtering.Implementations.Persistance;
using DalsaNo.Repository.Configuration.Interfaces;

namespace DalsaNo.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration.Models
{
    /// <summary>
    /// A stored sort-mark configuration: the mark parameter, the parameters types are grouped,
    /// numbered and sorted by, the parts of the mark, and three type filters.
    /// </summary>
    public class SBSortMarkConfiguration : IConfiguration
    {
        public string ConfigurationName { get; set; }
        public string GUID { get; set; }
        public ParameterData MarkParameter { get; set; }
        public ListSortDirection SortDirection { get; set; }
        public List<ParameterData> ParamsGroupBy { get; set; }
        public List<ParameterData> ParamsNumberBy { get; set; }
        public List<ParameterData> ParamsSortBy { get; set; }
        public List<NumberingPart<ParameterData>> SortMarkParts { get; set; }
        public SortMarkFilterRules FilterRules { get; set; }
    }

    /// <summary>The three filters of a configuration, by slot.</summary>
    public class SortMarkFilterRules : IFilters
    {
        public List<PersistedFilterWithBooleanOperation> Filters { get; set; }
    }
}
