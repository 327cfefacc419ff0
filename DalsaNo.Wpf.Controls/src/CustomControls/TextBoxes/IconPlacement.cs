/*
 * Two icon placement options; Left is zero and the default.
 */
namespace DalsaNo.Wpf.Controls.CustomControls.TextBoxes {
    public enum IconPlacement {
        Left,
        Right
    }
}
