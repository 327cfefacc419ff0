using DalsaNo.SmartBrowser.Models.BrowserSettings;
using DalsaNo.SmartBrowser.Models.FamilyLibrary;

namespace DalsaNo.SmartBrowser.Models.Interfaces
{
    public interface IFamiliesXmlLibraryRepository
    {
        FamiliesXmlLibrary Load();

        void Save(FamiliesXmlLibrary data);
    }

    public interface IFamiliesXmlLibraryRepositoryFactory
    {
        /// <summary>
        /// Returns a repository bound to one library location, and its Load and Save work on that
        /// library.
        /// </summary>
        IFamiliesXmlLibraryRepository Construct(LibraryLocation location);
    }
}
