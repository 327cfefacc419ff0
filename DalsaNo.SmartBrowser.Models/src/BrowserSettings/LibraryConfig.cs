namespace DalsaNo.SmartBrowser.Models.BrowserSettings
{
    /// <summary>The user's choices for reading and synchronizing a library.</summary>
    public class LibraryConfig
    {
        public bool Create3DDwf { get; set; }
        public bool Create3DDwfOnSynchronization { get; set; }
        public bool DeleteBackupsOnSynchronization { get; set; }
        public bool UpdateThumbnailsOnSynchronization { get; set; }
    }
}
