namespace DalsaNo.SmartBrowser.Models
{
    /// <summary>
    /// The libraries of the browser; handed to the library readers by their caller.
    /// </summary>
    public class LibraryManager
    {
    }
}
