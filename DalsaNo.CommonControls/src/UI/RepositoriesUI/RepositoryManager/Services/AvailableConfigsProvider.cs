using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DalsaNo.Common.ValueProviders.Interfaces;
using DalsaNo.Repository.Common;
using DalsaNo.Repository.Data.Factory.Interfaces;
using DalsaNo.Repository.Repositories.Interfaces;

namespace DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.Services
{
    /// <summary>
    /// Reads every configuration file (*.xml) of a settings folder on a worker thread. With
    /// skipUnreadable a file that does not read as T is left out; otherwise its error is thrown.
    /// </summary>
    public class AvailableConfigsProvider<T> : IProviderAsync<List<DeserializedObjectFromFile<T>>>
    {
        private readonly string _directory;
        private readonly IFactory<IRepository<T>, string> _fileReaderFactory;
        private readonly bool _skipUnreadable;

        public AvailableConfigsProvider(string directory, IFactory<IRepository<T>, string> fileReaderFactory, bool skipUnreadable)
        {
            _directory = directory;
            _fileReaderFactory = fileReaderFactory;
            _skipUnreadable = skipUnreadable;
        }

        public Task<List<DeserializedObjectFromFile<T>>> ProvideAsync() => Task.Run(() =>
        {
            var result = new List<DeserializedObjectFromFile<T>>();
            if (!Directory.Exists(_directory))
                return result;
            foreach (var file in Directory.GetFiles(_directory, "*.xml").OrderBy(f => f))
            {
                try
                {
                    result.Add(new DeserializedObjectFromFile<T> { FilePath = file, Object = _fileReaderFactory.Construct(file).Get() });
                }
                catch when (_skipUnreadable) { }
            }
            return result;
        });
    }
}
