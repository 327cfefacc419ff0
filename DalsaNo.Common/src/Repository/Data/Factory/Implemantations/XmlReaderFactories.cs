using DalsaNo.Repository.Data.Factory.Interfaces;
using DalsaNo.Repository.Data.Xml;
using DalsaNo.Repository.Data.Xml.Interfaces;
using DalsaNo.Repository.Repositories.Implementations;
using DalsaNo.Repository.Repositories.Interfaces;

namespace DalsaNo.Repository.Data.Factory.Implemantations
{
    /// <summary>Makes the reader of whole XML files of T.</summary>
    public class XmlFullReaderFactory<T> : IFactory<IXmlFullReader<T>>
    {
        public IXmlFullReader<T> Construct() => new XmlFullReader<T>();
    }

    /// <summary>Makes the repository of one XML file of T, given the file's path.</summary>
    public class XmlRepositoryFullReaderFactory<T> : IFactory<IRepository<T>, string>
    {
        public IRepository<T> Construct(string path) => new XmlFileRepository<T>(path, new XmlFullReader<T>());
    }
}
