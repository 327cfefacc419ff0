/*
 * Loads six types from other namespaces early by constructing one throwaway instance of each.
 */
namespace DalsaNo.Wpf.Hack
{
    public static class PreloadHack
    {
        public static void Load()
        {
            // Each instance is discarded at once; only the loading and initializing of its type
            // matters.
            new Extensions.WpfStylesHack();
            new Styles.WpfStylesHack();
            new Controls.Hack();
            new Common.Hack();
            new Ac.WpfControls.IntegerUpDown();
            new TreeListViewControl.TreeListViewCustom.TextChangedBehavior();
        }
    }
}
