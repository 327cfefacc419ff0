using System.Collections.Generic;
using System.Linq;
using DalsaNo.CommonControls.UI.Persistence.Checkers;
using DalsaNo.Repository.Common;

namespace DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.Services
{
    /// <summary>No file, or none that read as a configuration, counts as empty.</summary>
    public class GenericEmptyConfigsChecker<T> : IEmptyConfigsChecker<T>
    {
        public bool IsEmpty(List<DeserializedObjectFromFile<T>> configs) => configs?.Any(c => c.Object != null) != true;
    }
}
