using DalsaNo.SmartBrowser.Models;
using DalsaNo.SmartBrowser.Models.BrowserSettings;
using DalsaNo.SmartBrowser.Models.FamilyLibrary;

namespace DalsaNo.SmartBrowser.DAL.LibraryReaders.RfaFilesReader
{
    /// <summary>What a library reader works on: the library, its folders and the user's choices.</summary>
    public class RfaReaderArgs
    {
        public LibraryLocation LibLocation { get; set; }
        public LibraryConfig Config { get; set; }
        /// <summary>The library's families folder; files of a web library are found there by name.</summary>
        public string FamiliesDir { get; set; }
        /// <summary>Where previews are kept.</summary>
        public string ExtraFilesDirectory { get; set; }
        public XmlInformation XmlInfo { get; set; }
        public LibraryStatus LibrarySynchronizationStatus { get; set; }
    }

    public enum ReadStatus
    {
        Failed,
        Success,
        Canceled
    }

    public class RfaReaderResult
    {
        public RfaReaderResult(ReadStatus state, FamiliesXmlLibrary library)
        {
            State = state;
            Library = library;
        }

        public ReadStatus State { get; }
        public FamiliesXmlLibrary Library { get; }
    }
}
