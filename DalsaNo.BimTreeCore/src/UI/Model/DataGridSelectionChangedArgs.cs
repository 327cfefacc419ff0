/*
 * Carries the elements and parameters picked in a data grid. Both lists start empty and are null
 * only if reassigned.
 */
using System.Collections.Generic;
using DalsaNo.BimCore.Models.Parameters;
using DalsaNo.BimTreeCore.ViewModels.ModelPropertiesViewModels;

namespace DalsaNo.BimTreeCore.UI.Model
{
  public class DataGridSelectionChangedArgs
  {
    public List<BimElementDisplayModel> Elements { get; set; } = new List<BimElementDisplayModel>();
    public List<ParamInfo> Parameters { get; set; } = new List<ParamInfo>();
  }
}
