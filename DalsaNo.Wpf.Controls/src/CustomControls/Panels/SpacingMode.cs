/*
 * Spacing options for items; None is zero and the default.
 */
namespace DalsaNo.Wpf.Controls.CustomControls.Panels
{
    public enum SpacingMode
    {
        None,
        Uniform,
        BetweenItemsOnly,
        StartAndEndOnly
    }
}
