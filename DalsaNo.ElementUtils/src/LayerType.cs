/*
 * Names a layer placement; Undifiend is zero, so it is the default.
 */
namespace DalsaNo.ElementUtils
{
    public enum LayerType
    {
        Undifiend,
        Top,
        Bottom,
        Interior,
        Exterior,
        Side
    }
}
