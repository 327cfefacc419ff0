namespace DalsaNo.Repository.Data.Xml.Interfaces
{
    /// <summary>Reads a whole XML file into one object and writes it back.</summary>
    public interface IXmlFullReader<T>
    {
        T Read(string path);
        void Write(string path, T value);
    }
}
