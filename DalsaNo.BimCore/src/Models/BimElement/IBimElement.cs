using DalsaNo.BimCore.Models.Parameters;
using Autodesk.Revit.DB;

using System;

namespace DalsaNo.BimCore.Models.BimElement
{
  /// <summary>
  /// An element seen from one document instance, identified by UID, with parameter values read and
  /// written through IParamInfo.
  /// </summary>
  public interface IBimElement : IEquatable<IBimElement>
  {
    Instance DocInst { get; }
    Element E { get; }
    Document Doc { get; }
    string UID { get; }
    object this[IParamInfo p] { get; set; }
  }
}
