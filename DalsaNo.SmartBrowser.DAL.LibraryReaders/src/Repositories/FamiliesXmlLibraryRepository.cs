using System.IO;
using System.Xml.Serialization;
using DalsaNo.SmartBrowser.Models.BrowserSettings;
using DalsaNo.SmartBrowser.Models.FamilyLibrary;
using DalsaNo.SmartBrowser.Models.Interfaces;

namespace DalsaNo.SmartBrowser.DAL.LibraryReaders.Repositories
{
    /// <summary>A library's XML file; a missing file reads as no library.</summary>
    public class FamiliesXmlLibraryRepository : IFamiliesXmlLibraryRepository
    {
        /// <summary>
        /// Shared by all instances, since building a serializer for a type is costly.
        /// </summary>
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(FamiliesXmlLibrary));
        private readonly string _path;

        public FamiliesXmlLibraryRepository(string path)
        {
            _path = path;
        }

        public FamiliesXmlLibrary Load()
        {
            // Callers must treat null as no library, which is not the same as a library with no
            // entries.
            if (!File.Exists(_path))
                return null;
            using (var stream = File.OpenRead(_path))
                return (FamiliesXmlLibrary)Serializer.Deserialize(stream);
        }

        public void Save(FamiliesXmlLibrary data)
        {
            // File.Create replaces whatever the file held with the new content.
            using (var stream = File.Create(_path))
                Serializer.Serialize(stream, data);
        }
    }

    public class FamiliesXmlLibraryRepositoryFactory : IFamiliesXmlLibraryRepositoryFactory
    {
        /// <summary>
        /// Each call builds a new repository for the location's LibraryFile; nothing is cached
        /// between calls.
        /// </summary>
        public IFamiliesXmlLibraryRepository Construct(LibraryLocation location) => new FamiliesXmlLibraryRepository(location.LibraryFile);
    }
}
