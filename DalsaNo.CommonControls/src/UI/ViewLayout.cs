/*
 * Lists item view layouts, in order from Details to LargeThumbnails.
 */
namespace DalsaNo.CommonControls.UI
{
    public enum ViewLayout
    {
        Details,
        MediumThumbnails,
        Thumbnails,
        LargeThumbnails,
    }
}
