/*
 * Identifies a wall end; Invalid is -1, so Start is zero and default.
 */
namespace DalsaNo.ElementUtils.WallUtils
{
	public enum WallEndType
	{
		Invalid = -1,
		Start,
		End,
		Midlle
	}
}
