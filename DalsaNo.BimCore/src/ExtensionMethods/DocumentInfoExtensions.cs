/*
 * Finds a Revit category by built-in id in the first document that has it, skipping entries with
 * no document. Null input, no match or any exception gives null.
 */
using DalsaNo.ElementExtentions;

using System.Collections.Generic;

namespace DalsaNo.BimCore.ExtensionMethods
{
  public static class DocumentInfoExtensions
  {
    public static Autodesk.Revit.DB.Category GetCategory(this IEnumerable<DocumentInfo> docInfos, Autodesk.Revit.DB.BuiltInCategory bic)
    {
      try
      {
        foreach (var di in docInfos)
        {
          if (di.Doc != null)
          {
            var cat = Autodesk.Revit.DB.Category.GetCategory(di.Doc, bic);
            if (cat != null)
              return cat;
          }
        }
      }
      catch { }

      return null;
    }
  }
}
