namespace DalsaNo.TreeListViewControl.TreeListViewCustom
{
    /// <summary>
    /// Text-changed behaviour of the tree list view's filter box; the views' preload (PreloadHack)
    /// creates one so its assembly is loaded before markup names it.
    /// </summary>
    public class TextChangedBehavior
    {
    }
}
