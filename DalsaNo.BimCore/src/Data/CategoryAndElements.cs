/*
 * Pairs a Revit category with the BIM elements that belong to it.
 */
using DalsaNo.BimCore.Models.BimElement;

using System.Collections.Generic;

namespace DalsaNo.BimCore.Data
{
  public class CategoryAndElements
  {
    public Autodesk.Revit.DB.Category Cat { get; set; }
    public IEnumerable<IBimElement> Elements { get; set; }
  }
}
