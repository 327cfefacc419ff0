using System.Collections.Generic;
using Autodesk.Revit.DB;
using DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.ViewModels;
using DalsaNo.Repository.Data.Factory.Interfaces;

namespace DalsaNo.BimTreeCore.Persistance
{
    /// <summary>Makes the ready settings manager of the representer window for a category set.</summary>
    public interface IBimTreeSettingRepositoryFactory : IFactory<RepositoryManager<BimTreeSettings>, List<BuiltInCategory>>
    {
    }
}

namespace DalsaNo.BimTreeCore.Persistance.SmartSelect
{
    /// <summary>Makes the ready settings manager of the smart-select pane for a category set.</summary>
    public interface ISmartSelectSettingsRepositoryFactory : IFactory<RepositoryManager<SmartSelectSettings>, List<BuiltInCategory>>
    {
    }
}
