/*
 * Lists rebar orientations; the zero default is Horizontal, not None.
 */
namespace DalsaNo.ElementUtils
{
	public enum RebarOrientation
	{
		Horizontal,
		Vertical,
		None
	}
}
