/*
 * Holds display-wrapped candidate items and provides one value of type T.
 */
using DalsaNo.Common.Model;
using System.Collections.Generic;

namespace DalsaNo.CommonControls.UI.GetValueViews
{
    public interface ISimpleListSelectionProvider<T>
    {
        List<DisplayModel<T>> AvailableItems { get; set; }
        T Provide();
    }
}
