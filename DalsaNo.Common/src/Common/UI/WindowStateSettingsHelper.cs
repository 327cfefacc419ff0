using System;
using System.Windows;

namespace DalsaNo.Common.UI
{
    public static class WindowStateSettingsHelper
    {
        /// <summary>Opens the window at the mouse pointer, kept inside the screen's work area.</summary>
        public static void SetFormLocationByMouse(Window window)
        {
            var mouse = System.Windows.Forms.Control.MousePosition;
            var area = SystemParameters.WorkArea;
            window.WindowStartupLocation = WindowStartupLocation.Manual;
            window.Left = Math.Max(area.Left, Math.Min(mouse.X, area.Right - window.ActualWidth));
            window.Top = Math.Max(area.Top, Math.Min(mouse.Y, area.Bottom - window.ActualHeight));
        }
    }
}
