using Autodesk.Revit.DB;

using System.Collections.Generic;

namespace DalsaNo.BimCore.Models.Parameters
{
  /// <summary>
  /// A parameter descriptor that knows other names and can take another descriptor as its current
  /// one.
  /// </summary>
  public interface IParamInfoCustom : IParamInfo
  {
    List<string> AlternativeNames { get; set; }
    void SetActualParamInfo(IParamInfo pi);
  }
}
