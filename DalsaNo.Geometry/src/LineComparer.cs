/*
 * Compares Revit lines for hashed collections, passing equality to LineUtils and hashing on the
 * text of both endpoints.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace DalsaNo.Geometry
{
    public class LineComparer : IEqualityComparer<Line>
    {
        public bool Equals(Line x, Line y)
        {
            return LineUtils.AreLinesEqual(x, y);
        }

        public int GetHashCode(Line obj)
        {
            try
            {
                // Joins the start point's text and then the end point's text, and hashes the
                // result.
                return (CurveUtils.GetEndPoint(obj, 0).ToString() + CurveUtils.GetEndPoint(obj, 1).ToString()).GetHashCode();
            }
            catch { }
            // Used only when reading an endpoint throws.
            return obj.GetHashCode();
        }
    }
}
