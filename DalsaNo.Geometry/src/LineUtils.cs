using Autodesk.Revit.DB;

namespace DalsaNo.Geometry
{
    public static class LineUtils
    {
        /// <summary>
        /// Two lines are equal when they join the same two points in the same order.
        /// </summary>
        public static bool AreLinesEqual(Line x, Line y)
        {
            if (ReferenceEquals(x, y))
                return true;
            if (x == null || y == null)
                return false;
            XYZ x0 = CurveUtils.GetEndPoint(x, 0), x1 = CurveUtils.GetEndPoint(x, 1);
            XYZ y0 = CurveUtils.GetEndPoint(y, 0), y1 = CurveUtils.GetEndPoint(y, 1);
            return x0.IsAlmostEqualTo(y0) && x1.IsAlmostEqualTo(y1);
        }
    }
}
