/*
 * Exposes a settable list of persisted filters, each paired with a boolean operation.
 */
using System.Collections.Generic;

namespace DalsaNo.CommonControls.Filtering.Implementations.Persistance
{
    public interface IFilters
    {
        List<PersistedFilterWithBooleanOperation> Filters { get; set; }
    }
}
