using System.Collections.Generic;

namespace DalsaNo.Repository.Repositories.Interfaces
{
    /// <summary>One stored object.</summary>
    public interface IRepository<T>
    {
        /// <summary>The stored object, or the default of T when nothing is stored.</summary>
        T Get();
        void Save(T value);
    }

    /// <summary>A folder of stored configurations, one file each.</summary>
    public interface IDirectoryRepository<T>
    {
        string Directory { get; }
        List<T> GetAll();
        void Save(T item);
    }
}
