// Stand-in for the host's API (Autodesk.Revit.DB): geometry, only the members the project calls.
using System;
using System.Globalization;

namespace Autodesk.Revit.DB
{
    public class XYZ
    {
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public double DistanceTo(XYZ other) => Math.Sqrt((X - other.X) * (X - other.X) + (Y - other.Y) * (Y - other.Y) + (Z - other.Z) * (Z - other.Z));

        public bool IsAlmostEqualTo(XYZ other) => DistanceTo(other) < 1e-9;

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.000000000}, {1:0.000000000}, {2:0.000000000})", X, Y, Z);
    }

    public class Plane
    {
    }

    public abstract class Curve
    {
        protected XYZ[] Ends = new XYZ[2];

        public XYZ GetEndPoint(int index) => Ends[index];
    }

    public class Line : Curve
    {
        private Line(XYZ start, XYZ end) { Ends[0] = start; Ends[1] = end; }

        public static Line CreateBound(XYZ start, XYZ end)
        {
            // Only points within 1e-9 apart are refused here; Revit refuses any line shorter than
            // the application's ShortCurveTolerance and throws its own
            // ArgumentsInconsistentException.
            if (start.IsAlmostEqualTo(end))
                throw new ArgumentException("The points are too close to make a line.");
            return new Line(start, end);
        }
    }
}
