/*
 * Holds the current ViewLayout, an integer size for each layout, and zoom width and height values.
 */
using System.Collections.Generic;

namespace DalsaNo.CommonControls.UI.ViewLayoutManagement
{

    public interface IViewLayoutViewModel
    {
        Dictionary<ViewLayout, int> ViewLayoutSize { get; }
        ViewLayout ViewType { get; set; }

        int ZoomValueWidth { get; set; }
        int ZoomValueHeight { get; set; }
    }
}
