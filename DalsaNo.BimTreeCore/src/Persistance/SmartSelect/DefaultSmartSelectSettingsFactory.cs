/*
 * Produces the fallback SmartSelectSettings: a configuration with a fixed name and GUID, the
 * categories given at construction, and two preset grouping parameters.
 */
using DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.ViewModels;
using DalsaNo.Repository.Data.Factory.Implemantations;
using DalsaNo.Repository.Data.Factory.Interfaces;
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace DalsaNo.BimTreeCore.Persistance.SmartSelect
{
    public class DefaultSmartSelectSettingsFactory : IFactory<SmartSelectSettings>
    {
        public List<BuiltInCategory> Bics { get; set; }
        public DefaultSmartSelectSettingsFactory(List<BuiltInCategory> bics)
        {
            Bics = bics;
        }

        public SmartSelectSettings Construct()
        {
            SmartSelectSettings settings = new SmartSelectSettings();
            settings.ConfigurationName = "Default Configuration";
            settings.GUID = "56994CB6-E96F-4548-BD2E-F1B2C0E75A28";
            // The list is assigned, not copied, so the settings and Bics refer to the same list.
            settings.BuiltInCategories = Bics;

            AddDefaultCommon(settings);

            return settings;
        }

        /// <summary>
        /// Appends to the list that starts empty in SmartSelectSettings, so a new instance ends
        /// with exactly these two keys. Each key joins the parameter name, the source, -1 and the
        /// parameter's numeric id with hyphens. The -1 field produces a double hyphen, as in
        /// SYMBOL_NAME_PARAM-ElementInstance--1- followed by its id.
        /// </summary>
        private void AddDefaultCommon(SmartSelectSettings settings)
        {
            var firstParameter = BuiltInParameter.SYMBOL_NAME_PARAM;
            var secondParameter = (BuiltInParameter)(-1002001);
            settings.GroupingParameterGuids.Add(
                $"{firstParameter}-{BimCore.Enums.ParameterSource.ElementInstance}-{-1}-{(long)firstParameter}");
            settings.GroupingParameterGuids.Add(
                $"{secondParameter}-{BimCore.Enums.ParameterSource.ElementInstance}-{-1}-{(long)secondParameter}");
        }
    }
}
