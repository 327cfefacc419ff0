namespace DalsaNo.Repository.Common
{
    /// <summary>An object read from a file, with that file's path.</summary>
    public class DeserializedObjectFromFile<T>
    {
        public string FilePath { get; set; }
        public T Object { get; set; }
    }
}
