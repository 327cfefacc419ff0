using System.Collections.Generic;
using System.IO;
using System.Linq;
using DalsaNo.Repository.Configuration.Interfaces;
using DalsaNo.Repository.Data.Factory.Interfaces;
using DalsaNo.Repository.Data.Xml.Interfaces;
using DalsaNo.Repository.Repositories.Interfaces;

namespace DalsaNo.Repository.Repositories.Implementations
{
    /// <summary>
    /// Configurations kept as XML files (*.xml) in one folder; a new one is written as GUID.xml, a
    /// known one back to the file that holds its GUID. Files that do not read as T are skipped.
    /// </summary>
    public class XmlDirectoryRepository<T> : IDirectoryRepository<T> where T : IConfiguration
    {
        private readonly IXmlFullReader<T> _reader;

        public XmlDirectoryRepository(string directory, IFactory<IXmlFullReader<T>> readerFactory)
        {
            Directory = directory;
            _reader = readerFactory.Construct();
        }

        public string Directory { get; }

        public List<T> GetAll() => Files().Select(f => f.Item2).ToList();

        public void Save(T item) => _reader.Write(FileOf(item) ?? Path.Combine(Directory, item.GUID + ".xml"), item);

        private string FileOf(T item) => Files().FirstOrDefault(f => f.Item2.GUID == item.GUID)?.Item1;

        private IEnumerable<System.Tuple<string, T>> Files()
        {
            if (!System.IO.Directory.Exists(Directory))
                yield break;
            foreach (var file in System.IO.Directory.GetFiles(Directory, "*.xml").OrderBy(f => f))
            {
                T item;
                try { item = _reader.Read(file); }
                catch { continue; }
                if (item != null)
                    yield return System.Tuple.Create(file, item);
            }
        }
    }
}
