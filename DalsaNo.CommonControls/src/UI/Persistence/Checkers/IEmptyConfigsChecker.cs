using System.Collections.Generic;
using DalsaNo.Repository.Common;

namespace DalsaNo.CommonControls.UI.Persistence.Checkers
{
    /// <summary>Tells whether the configurations read from a settings folder count as none.</summary>
    public interface IEmptyConfigsChecker<T>
    {
        bool IsEmpty(List<DeserializedObjectFromFile<T>> configs);
    }
}
