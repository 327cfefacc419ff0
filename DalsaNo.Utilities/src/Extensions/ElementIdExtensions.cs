using Autodesk.Revit.DB;

namespace DalsaNo.Utilities.Extensions
{
    public static class ElementIdExtensions
    {
        /// <summary>The id's number, as a long whether the host keeps ids as int or as long.</summary>
        public static long IntOrLong(this ElementId id) => id.Value;
    }
}
