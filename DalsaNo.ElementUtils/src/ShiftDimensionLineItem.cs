/*
 * Bundles the vectors, plane and offsets for shifting a dimension line; struct copies still share
 * the referenced XYZ and Plane objects.
 */
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;

namespace DalsaNo.ElementUtils
{
	public struct ShiftDimensionLineItem
	{
		public XYZ _dimVec;

		public Plane _dimPlane;

		public XYZ _elementToDimVec;

		public XYZ _shiftVec;

		public double _distanceToShift;

		public double _realOffset;

		public double _neededOffset;
	}
}
