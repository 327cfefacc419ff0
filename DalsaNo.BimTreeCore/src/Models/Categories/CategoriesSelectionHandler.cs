/*
 * Declares a handler whose constructor takes a Revit document and a UI document but keeps neither.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace DalsaNo.BimTreeCore.Models.Categories
{
  public class CategoriesSelectionHandler
  {
    public CategoriesSelectionHandler(
      Document doc,
      UIDocument uiDoc)
    {
    }
  }
}
