using System.IO;
using System.Linq;
using DalsaNo.Repository.Configuration;
using DalsaNo.Repository.Configuration.Interfaces;
using DalsaNo.Repository.Data.Factory.Interfaces;
using DalsaNo.Repository.Repositories.Interfaces;

namespace DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.Services
{
    /// <summary>
    /// Keeps which configuration of a settings folder is in use, in the folder's
    /// CurrentRepository.{name of T}.current file (XML), one for each settings type.
    /// </summary>
    public class CurrentRepositoryProvider<T> where T : class, IConfiguration
    {
        private readonly IDirectoryRepository<T> _repository;
        private readonly IFactory<IRepository<CurrentRepository>, string> _currentReaderFactory;

        public CurrentRepositoryProvider(IDirectoryRepository<T> repository, IFactory<IRepository<CurrentRepository>, string> currentReaderFactory)
        {
            _repository = repository;
            _currentReaderFactory = currentReaderFactory;
        }

        private IRepository<CurrentRepository> Current => _currentReaderFactory.Construct(Path.Combine(_repository.Directory, $"CurrentRepository.{typeof(T).Name}.current"));

        /// <summary>
        /// The stored configuration named current, else the first stored one, else a new default
        /// (not written).
        /// </summary>
        public T GetCurrentRepository(IFactory<T> defaultFactory)
        {
            string guid;
            try { guid = Current.Get()?.GUID; }
            catch { guid = null; }
            var all = _repository.GetAll();
            return all.FirstOrDefault(c => c.GUID == guid) ?? all.FirstOrDefault() ?? defaultFactory.Construct();
        }

        public void SetCurrentRepository(T config) => Current.Save(new CurrentRepository { GUID = config.GUID });
    }
}
