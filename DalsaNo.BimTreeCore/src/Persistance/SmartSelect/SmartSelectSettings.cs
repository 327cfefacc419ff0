/*
 * Persisted configuration for smart selection: a named, GUID-identified set of categories and
 * grouping parameter keys. A static helper loads the current configuration for a set of
 * categories.
 */
using DalsaNo.CollectionExtensions;
using DalsaNo.CommonControls.Services;
using DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.Services;
using DalsaNo.Repository.Configuration;
using DalsaNo.Repository.Configuration.Interfaces;
using DalsaNo.Repository.Data.Factory.Implemantations;
using DalsaNo.Repository.Data.Factory.Interfaces;
using DalsaNo.Repository.Repositories.Implementations;
using DalsaNo.Repository.Repositories.Interfaces;
using DalsaNo.Utilities;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using AppDomainUtils = DalsaNo.Utilities.AppDomainUtils;

namespace DalsaNo.BimTreeCore.Persistance.SmartSelect
{
    public class SmartSelectSettings : IConfiguration
    {
        public string ConfigurationName { get; set; }
        public string GUID { get; set; }

        /// <summary>
        /// Resolves the same per-category XML folder as SmartSelectSettingRepositoryFactory: one
        /// category gives its own folder, otherwise MultiCategories. It then asks
        /// CurrentRepositoryProvider for the current settings, handing it a
        /// DefaultSmartSelectSettingsFactory built from bics. Unlike the repository factory, it
        /// passes bics uncopied and builds no RepositoryManager.
        /// </summary>
        public static SmartSelectSettings GetCurrentConnfig(List<BuiltInCategory> bics)
        {
            var directory = bics?.Count == 1 ? bics[0].ToString() : "MultiCategories";
            var activeFolder = ConfigurePathsController.Create().
                 SetInitialPersonalPath(AppDomainUtils.ApplicationData.GetFolderInApplicationDataAndToolFolder(directory, true)).
                 GetActiveLocation();

            IDirectoryRepository<SmartSelectSettings> configsRepo =
                new XmlDirectoryRepository<SmartSelectSettings>(activeFolder,
                new XmlFullReaderFactory<SmartSelectSettings>());

            var currentRepositoryProvider = new CurrentRepositoryProvider<SmartSelectSettings>(configsRepo,
                new XmlRepositoryFullReaderFactory<CurrentRepository>());

            return currentRepositoryProvider.GetCurrentRepository(new DefaultSmartSelectSettingsFactory(bics));
        }

        /// <summary>
        /// Both lists start empty, so a newly constructed instance, including the one the default
        /// factory builds, can be appended to without a null check.
        /// </summary>
        public List<string> GroupingParameterGuids { get; set; } = new List<string>();
        public List<BuiltInCategory> BuiltInCategories { get; set; } = new List<BuiltInCategory>();
    }
}
