/*
 * Scroll orientation values; Vertical is zero and so the default.
 */
namespace DalsaNo.Wpf.Controls.CustomControls.Panels
{
    public enum ScrollDirection
    {
        Vertical,
        Horizontal
    }
}
