/*
 * Builds and initializes the settings manager for a category tree, whose BimTreeSettings
 * configurations are XML files in a per-category folder under application data. Construct and
 * GetCurrentConnfig derive that folder from the category list in the same way, so both address one
 * directory. DefaultBimTreeSettingsFactory supplies the default configuration: two type parameters
 * for grouping and two instance parameters for columns.
 */
using System.Collections.Generic;

using Autodesk.Revit.DB;

using Prism.Events;

using DalsaNo.BimCore.Enums;
using DalsaNo.CommonControls.Services;
using DalsaNo.CommonControls.UI.Persistence.Checkers;
using DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.Services;
using DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.ViewModels;
using DalsaNo.Common.ValueProviders.Interfaces;
using DalsaNo.Repository.Common;
using DalsaNo.Repository.Configuration;
using DalsaNo.Repository.Configuration.Interfaces;
using DalsaNo.Repository.Data.Factory.Implemantations;
using DalsaNo.Repository.Data.Factory.Interfaces;
using DalsaNo.Repository.Repositories.Implementations;
using DalsaNo.Repository.Repositories.Interfaces;
using DalsaNo.Utilities.AppDomainUtils;
using System.Linq;

namespace DalsaNo.BimTreeCore.Persistance
{
    public class BimTreeSettingRepositoryFactory : IBimTreeSettingRepositoryFactory
    {
        private IEventAggregator _eventAggregator;
        public BimTreeSettingRepositoryFactory(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }
        public RepositoryManager<BimTreeSettings> Construct(List<BuiltInCategory> bics)
        {
            // A single category gets a folder named after its enum value, so [OST_Walls] gives
            // "OST_Walls". A null list, an empty list or several categories all share
            // "MultiCategories".
            var categoryFolder = bics?.Count == 1 ? bics[0].ToString() : "MultiCategories";

            // The folder is set as the initial personal path, and the controller's active location
            // is the directory that the repositories and the manager below all receive.
            var dir = ConfigurePathsController.Create().SetInitialPersonalPath(
                ApplicationData.GetFolderInApplicationDataAndToolFolder(categoryFolder, true)).GetActiveLocation();

            IDirectoryRepository<BimTreeSettings> settingsRepository = new XmlDirectoryRepository<BimTreeSettings>(dir, new XmlFullReaderFactory<BimTreeSettings>());

            // This one reader factory instance goes both to the available-configs provider and to
            // the manager.
            var settingsInSpecificFileReader = new XmlRepositoryFullReaderFactory<BimTreeSettings>();

            IProviderAsync<List<DeserializedObjectFromFile<BimTreeSettings>>> availableConfigsProvider =
                        new AvailableConfigsProvider<BimTreeSettings>(dir, settingsInSpecificFileReader, true);

            // The CurrentRepository record is read with its own reader factory, next to the same
            // directory repository the manager gets.
            var currentRepositoryProvider =
                new CurrentRepositoryProvider<BimTreeSettings>(settingsRepository, new XmlRepositoryFullReaderFactory<CurrentRepository>());


            var repositoryManager = new RepositoryManager<BimTreeSettings>(dir, currentRepositoryProvider, availableConfigsProvider,
                new GenericEmptyConfigsChecker<BimTreeSettings>(),
                new DefaultBimTreeSettingsFactory(bics.ToList()), settingsRepository, settingsInSpecificFileReader, _eventAggregator, true);
            // Initialize runs before the manager is returned, so callers receive it ready to use.
            repositoryManager.Initialize();
            return repositoryManager;
        }
    }

    public class BimTreeSettings : IConfiguration
    {
        public string ConfigurationName { get; set; }
        public string GUID { get; set; }

        /// <summary>
        /// Resolves the folder exactly as Construct does and asks a fresh CurrentRepositoryProvider
        /// for the current settings, handing it the default factory. If either folder rule changes,
        /// the other must change with it.
        /// </summary>
        public static BimTreeSettings GetCurrentConnfig(List<BuiltInCategory> bics)
        {
            var categoryFolder = bics?.Count == 1 ? bics[0].ToString() : "MultiCategories";

            var dir = ConfigurePathsController.Create().SetInitialPersonalPath(
                ApplicationData.GetFolderInApplicationDataAndToolFolder(categoryFolder, true)).GetActiveLocation();
            return new CurrentRepositoryProvider<BimTreeSettings>(new XmlDirectoryRepository<BimTreeSettings>(dir, new XmlFullReaderFactory<BimTreeSettings>()), new XmlRepositoryFullReaderFactory<CurrentRepository>()).GetCurrentRepository(new DefaultBimTreeSettingsFactory(bics));            
        }

        /// <summary>
        /// Both lists start empty, so the default factory can append to them without a null check.
        /// </summary>
        public List<string> GroupingParameterGuids { get; set; } = new List<string>();
        public List<string> ColumnParameterGuids { get; set; } = new List<string>();
    }

    public class DefaultBimTreeSettingsFactory : IFactory<BimTreeSettings>
    {
        public List<BuiltInCategory> Bics { get; set; }
        public DefaultBimTreeSettingsFactory(List<BuiltInCategory> bics)
        {
            Bics = bics;
        }
        public BimTreeSettings Construct()
        {
            // Name and GUID are fixed, so every default built here carries the same identity.
            var settings = new BimTreeSettings();
            settings.ConfigurationName = "Default Configuration";
            settings.GUID = "0EC90590-6D95-4331-9497-B92743FE3FC9";
            AddDefaultCommon(settings);            
            return settings;
        }

        private void AddDefaultCommon(BimTreeSettings settings)
        {
            // Each key joins four fields with hyphens: the parameter enum name, its
            // ParameterSource, -1 and a numeric value. For SYMBOL_NAME_PARAM the key begins
            // "SYMBOL_NAME_PARAM-BuiltInType--1-".
            var gp = string.Format("{0}-{1}-{2}-{3}", BuiltInParameter.SYMBOL_NAME_PARAM, ParameterSource.BuiltInType, -1, (long)BuiltInParameter.SYMBOL_NAME_PARAM);
            var gp1 = string.Format("{0}-{1}-{2}-{3}", BuiltInParameter.SYMBOL_FAMILY_AND_TYPE_NAMES_PARAM, ParameterSource.BuiltInType, -1, -1002001L);
            settings.GroupingParameterGuids.Add(gp); //BuiltInParameter.SYMBOL_NAME_PARAM
            settings.GroupingParameterGuids.Add(gp1);//BuiltInParameter.SYMBOL_FAMILY_AND_TYPE_NAMES_PARAM
            // Column keys use the same layout, but with BuiltInInstance as the source, because
            // mark and comments are instance parameters.
            var cp = string.Format("{0}-{1}-{2}-{3}", BuiltInParameter.ALL_MODEL_MARK, ParameterSource.BuiltInInstance, -1, (long)BuiltInParameter.ALL_MODEL_MARK);
            var cp1 = string.Format("{0}-{1}-{2}-{3}", BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS, ParameterSource.BuiltInInstance, -1, (long)BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
            settings.ColumnParameterGuids.Add(cp);
            settings.ColumnParameterGuids.Add(cp1);
        }
    }
}
