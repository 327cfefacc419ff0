namespace DalsaNo.TreeListViewControl
{
    /// <summary>
    /// Created by the add-in's start so the tree list view's types are loaded before WPF markup
    /// names them.
    /// </summary>
    public class TreeListViewControlHack
    {
    }
}
