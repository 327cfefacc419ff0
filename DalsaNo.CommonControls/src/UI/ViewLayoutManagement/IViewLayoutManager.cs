/*
 * Declares zooming in and out, an IsControlDown query, and switching the layout on a held view
 * model.
 */
namespace DalsaNo.CommonControls.UI.ViewLayoutManagement
{
    public interface IViewLayoutManager
    {
        void ZoomIn();
        void ZoomOut();
        bool IsControlDown();
        IViewLayoutViewModel ViewLayoutVM { get; set; }
        void SetViewType(ViewLayout viewType);
    }
}
