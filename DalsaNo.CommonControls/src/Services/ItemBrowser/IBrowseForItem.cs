/*
 * Declares browsing from a previous path, plus validation checks on a path.
 */
namespace DalsaNo.CommonControls.Services.ItemBrowser
{
    public interface IBrowseForItem
    {
        string Browse(string previousPath);

        string ValidateExists(string path);

        bool Valid(string path);
    }
}
