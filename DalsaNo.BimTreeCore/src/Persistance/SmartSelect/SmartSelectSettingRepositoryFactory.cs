/*
 * Assembles and initializes a RepositoryManager for SmartSelectSettings stored as XML in a
 * per-category folder. The folder is named after the category when exactly one is given, and is
 * MultiCategories otherwise. That one folder backs the directory repository, the available-configs
 * provider and the manager. DefaultSmartSelectSettingsFactory supplies the settings built from the
 * categories.
 */
using DalsaNo.CollectionExtensions;
using DalsaNo.CommonControls.Services;
using DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.Services;
using DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.ViewModels;
using DalsaNo.Repository.Configuration;
using DalsaNo.Repository.Data.Factory.Implemantations;
using DalsaNo.Repository.Data.Factory.Interfaces;
using DalsaNo.Repository.Data.Xml.Interfaces;
using DalsaNo.Repository.Repositories.Implementations;
using DalsaNo.Repository.Repositories.Interfaces;
using DalsaNo.Utilities;
using Autodesk.Revit.DB;
using Prism.Events;
using System.Collections.Generic;
using AppDomainUtils = DalsaNo.Utilities.AppDomainUtils;
using System.Linq;

namespace DalsaNo.BimTreeCore.Persistance.SmartSelect
{
    public class SmartSelectSettingRepositoryFactory : ISmartSelectSettingsRepositoryFactory
    {
        private IEventAggregator _eventAggregator;
        public SmartSelectSettingRepositoryFactory(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        public RepositoryManager<SmartSelectSettings> Construct(List<BuiltInCategory> bics)
        {
            // For example, a list holding only OST_Walls gives the folder OST_Walls. An empty list
            // or a list of two categories both give MultiCategories, so all multi-category
            // selections share one store.
            var directory = bics?.Count == 1 ? bics[0].ToString() : "MultiCategories";
            var activeFolder = ConfigurePathsController.Create().
                SetInitialPersonalPath(AppDomainUtils.ApplicationData.GetFolderInApplicationDataAndToolFolder(directory, true)).
                GetActiveLocation();

            IDirectoryRepository<SmartSelectSettings> configsRepo =
                new XmlDirectoryRepository<SmartSelectSettings>(activeFolder,
                    new XmlFullReaderFactory<SmartSelectSettings>());

            IFactory<IRepository<SmartSelectSettings>, string> fileReaderFactory =
                new XmlRepositoryFullReaderFactory<SmartSelectSettings>();

            var availableConfigsProvider =
                new AvailableConfigsProvider<SmartSelectSettings>(activeFolder, fileReaderFactory, true);

            var currentRepositoryProvider = new CurrentRepositoryProvider<SmartSelectSettings>(configsRepo,
                new XmlRepositoryFullReaderFactory<CurrentRepository>());

            // The categories are copied with ToList before reaching the default factory, so the
            // default settings do not share the caller's list.
            var repositoryManager = new RepositoryManager<SmartSelectSettings>(
                activeFolder,
                currentRepositoryProvider,
                availableConfigsProvider,
                new GenericEmptyConfigsChecker<SmartSelectSettings>(),
                new DefaultSmartSelectSettingsFactory(bics.ToList()),
                configsRepo,
                fileReaderFactory,
                _eventAggregator,
                true);
            // Called after all collaborators are wired, so callers receive a manager that has
            // already been initialized.
            repositoryManager.Initialize();

            return repositoryManager;
        }
    }
}
