/*
 * Keeps the list of stored configurations of a settings folder and the current one, and talks to
 * the owner through the Prism event aggregator. Init or Initialize reads the folder through the
 * async provider and hands the files to Load. Load may write a default, replaces AvailableConfigs
 * and picks the current configuration. MakeCurrent is the one place where the current choice is
 * stored through CurrentRepositoryProvider and published. The commands only publish an
 * *InvokedEvent; the owner replies with a Save, SaveAs or Rename event carrying its configuration,
 * which is written through the repository and followed by a reload that makes it current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DalsaNo.Common.ValueProviders.Interfaces;
using DalsaNo.CommonControls.UI.Persistence.Checkers;
using DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.Events;
using DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.Services;
using DalsaNo.Repository.Common;
using DalsaNo.Repository.Configuration.Interfaces;
using DalsaNo.Repository.Data.Factory.Interfaces;
using DalsaNo.Repository.Repositories.Interfaces;
using DalsaNo.Wpf.Extensions.Base;
using Prism.Events;

namespace DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.ViewModels
{
    /// <summary>
    /// The configurations of one settings folder and the current one. On start, an empty folder gets
    /// the default configuration written to it (when writeDefault). Every change of the current
    /// configuration is stored and published as RepositoryChangedEvent; save, save as and rename
    /// ask the owner for its configuration (the *InvokedEvent) and store what it answers.
    /// </summary>
    public class RepositoryManager<T> : ViewModelBase where T : class, IConfiguration
    {
        private readonly CurrentRepositoryProvider<T> _currentProvider;
        private readonly IProviderAsync<List<DeserializedObjectFromFile<T>>> _availableProvider;
        private readonly IEmptyConfigsChecker<T> _emptyChecker;
        private readonly IFactory<T> _defaultFactory;
        private readonly IDirectoryRepository<T> _repository;
        private readonly IEventAggregator _eventAggregator;
        private readonly bool _writeDefault;
        /// <summary>
        /// The list starts empty, so bindings see no null before Load runs.
        /// </summary>
        private List<T> _availableConfigs = new List<T>();
        /// <summary>
        /// Only MakeCurrent writes this field; the CurrentConfig setter never assigns it directly.
        /// </summary>
        private T _currentConfig;
        private string _newName;

        public RepositoryManager(string directory, CurrentRepositoryProvider<T> currentProvider,
            IProviderAsync<List<DeserializedObjectFromFile<T>>> availableProvider, IEmptyConfigsChecker<T> emptyChecker,
            IFactory<T> defaultFactory, IDirectoryRepository<T> repository, IFactory<IRepository<T>, string> fileReaderFactory,
            IEventAggregator eventAggregator, bool writeDefault)
        {
            Directory = directory;
            _currentProvider = currentProvider;
            _availableProvider = availableProvider;
            _emptyChecker = emptyChecker;
            _defaultFactory = defaultFactory;
            _repository = repository;
            _eventAggregator = eventAggregator;
            _writeDefault = writeDefault;
            // Save and save as carry no data; they only ask the owner, whose reply arrives through
            // the subscriptions below.
            SaveCommand = new RelayCommand(_ => _eventAggregator.GetEvent<RepositorySaveInvokedEvent>().Publish());
            SaveAsCommand = new RelayCommand(_ => _eventAggregator.GetEvent<RepositorySaveAsInvokedEvent>().Publish());
            // Rename can run only when NewName holds text other than whitespace.
            RenameCommand = new RelayCommandWithRS(_ => _eventAggregator.GetEvent<RepositoryRenameInvokedEvent>().Publish(), _ => !string.IsNullOrWhiteSpace(NewName));
            // These are subscribed in the constructor, so replies are handled from construction
            // on, even before Init.
            _eventAggregator.GetEvent<RepositorySaveEvent<T>>().Subscribe(Save);
            _eventAggregator.GetEvent<RepositorySaveAsEvent<T>>().Subscribe(SaveAs);
            _eventAggregator.GetEvent<RepositoryRenameEvent<T>>().Subscribe(Rename);
        }

        public string Directory { get; }
        public RelayCommand SaveCommand { get; }
        public RelayCommand SaveAsCommand { get; }
        public RelayCommand RenameCommand { get; }

        public List<T> AvailableConfigs
        {
            get => _availableConfigs;
            // The setter is private, so only Load replaces the list.
            private set => SetProperty(ref _availableConfigs, value);
        }

        /// <summary>Setting another configuration makes it current and publishes it.</summary>
        public T CurrentConfig
        {
            get => _currentConfig;
            set
            {
                // On class T, != compares references, so setting null or the same instance again
                // neither stores nor publishes.
                if (value != null && value != _currentConfig)
                    MakeCurrent(value);
            }
        }

        /// <summary>The name that save as and rename give.</summary>
        public string NewName
        {
            get => _newName;
            set => SetProperty(ref _newName, value);
        }

        /// <summary>
        /// This blocks on the provider's task, while Init awaits it. Both pass a null GUID, so the
        /// stored current choice decides.
        /// </summary>
        public void Initialize() => Load(_availableProvider.ProvideAsync().Result, null);

        public async Task Init() => Load(await _availableProvider.ProvideAsync(), null);

        private void Load(List<DeserializedObjectFromFile<T>> files, string guid)
        {
            // Entries whose Object is null are dropped, and a null file list yields no
            // configurations.
            var configs = files?.Where(f => f.Object != null).Select(f => f.Object).ToList() ?? new List<T>();
            // Emptiness is judged on the raw file list; with GenericEmptyConfigsChecker, two files
            // whose Object is null count as empty, so a default is written and listed.
            if (_emptyChecker.IsEmpty(files) && _writeDefault)
            {
                var config = _defaultFactory.Construct();
                _repository.Save(config);
                configs.Add(config);
            }
            AvailableConfigs = configs;
            // Only when no GUID is given, as at start-up, is the stored current choice read; after
            // a store, the stored configuration's GUID is used.
            guid ??= _currentProvider.GetCurrentRepository(_defaultFactory)?.GUID;
            // With configs A and B, GUID "B" picks B, an unknown GUID picks A, and an empty list
            // picks nothing, leaving the current configuration unchanged and unpublished.
            var current = configs.FirstOrDefault(c => c.GUID == guid) ?? configs.FirstOrDefault();
            if (current != null)
                MakeCurrent(current);
        }

        private void MakeCurrent(T config)
        {
            // The field is set before the notification so that readers see the new value; the
            // choice is then stored before it is published.
            _currentConfig = config;
            OnPropertyChanged(nameof(CurrentConfig));
            _currentProvider.SetCurrentRepository(config);
            _eventAggregator.GetEvent<RepositoryChangedEvent<T>>().Publish(config);
        }

        private void Store(T config)
        {
            _repository.Save(config);
            // The folder is read again and the saved configuration's GUID is passed, so it becomes
            // current and RepositoryChangedEvent is published even if it already was current.
            Load(_availableProvider.ProvideAsync().Result, config.GUID);
        }

        private void Save(T config) => Store(config);

        private void SaveAs(T config)
        {
            // The passed object gets a new upper-case GUID, which the reload in Store then
            // selects.
            config.GUID = Guid.NewGuid().ToString().ToUpperInvariant();
            // Without a name, the copy keeps the owner's configuration name.
            if (!string.IsNullOrWhiteSpace(NewName))
                config.ConfigurationName = NewName;
            Store(config);
        }

        private void Rename(T config)
        {
            // Unlike SaveAs, NewName is applied without a check; RenameCommand itself runs only
            // when it holds text.
            config.ConfigurationName = NewName;
            Store(config);
        }
    }
}
