using System.Collections.Generic;

namespace DalsaNo.SmartBrowser.Models.BrowserSettings
{
    /// <summary>A library: its XML file, the folders of its families and of their extra files (previews).</summary>
    public class LibraryLocation
    {
        public string LibraryFile { get; set; }
        public LibraryStorageType StorageType { get; set; }
        public List<string> FamiliesLocations { get; set; } = new List<string>();
        public List<string> ExtraFilesLocations { get; set; } = new List<string>();
    }
}
