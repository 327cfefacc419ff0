using System.IO;
using DalsaNo.Repository.Data.Xml.Interfaces;
using DalsaNo.Repository.Repositories.Interfaces;

namespace DalsaNo.Repository.Repositories.Implementations
{
    /// <summary>One object kept in one XML file.</summary>
    public class XmlFileRepository<T> : IRepository<T>
    {
        private readonly string _path;
        private readonly IXmlFullReader<T> _reader;

        public XmlFileRepository(string path, IXmlFullReader<T> reader)
        {
            _path = path;
            _reader = reader;
        }

        /// <summary>
        /// A missing file gives the default of T. A file that exists but fails to read throws.
        /// </summary>
        public T Get() => File.Exists(_path) ? _reader.Read(_path) : default;

        public void Save(T value) => _reader.Write(_path, value);
    }
}
