/*
 * Holds what a category-based selection works with: the categories on offer, the chosen built-in
 * categories, and the elements with their document instances.
 */
using DalsaNo.BimCore.Models.BimElement;

using System.Collections.Generic;

namespace DalsaNo.BimCore.Data
{
  public class ElementsAndCategories
  {
    public IEnumerable<Autodesk.Revit.DB.Category> AvailableCategories { get; set; }
    public IEnumerable<Autodesk.Revit.DB.BuiltInCategory> Categories { get; set; }
    public IEnumerable<ElementAndDocInstance> Elements { get; set; }
  }
}
