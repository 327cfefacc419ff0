using System.IO;
using System.Xml.Serialization;
using DalsaNo.Repository.Data.Xml.Interfaces;

namespace DalsaNo.Repository.Data.Xml
{
    /// <summary>Reads and writes one object as a whole XML file with XmlSerializer.</summary>
    public class XmlFullReader<T> : IXmlFullReader<T>
    {
        /// <summary>
        /// Building an XmlSerializer is costly. As a static field of a generic type, one is kept
        /// per closed T and shared.
        /// </summary>
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(T));

        public T Read(string path)
        {
            using (var stream = File.OpenRead(path))
                return (T)Serializer.Deserialize(stream);
        }

        public void Write(string path, T value)
        {
            // GetFullPath comes first so that a bare file name still yields a folder.
            // GetDirectoryName of "a.xml" alone is empty, and CreateDirectory throws on an empty
            // path.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            using (var stream = File.Create(path))
                Serializer.Serialize(stream, value);
        }
    }
}
