/*
 * Contract for types that can rebuild a Revit Curve through GetCurve.
 */
using Autodesk.Revit.DB;

namespace DalsaNo.ElementUtils.StorageClasses
{
	public interface ISerializableCurve
	{
		Curve GetCurve();
	}
}
