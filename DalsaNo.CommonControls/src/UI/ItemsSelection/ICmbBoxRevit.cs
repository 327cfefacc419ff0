/*
 * Exposes a settable ComboBoxRevitVM used as a data context.
 */
using System.Windows;

namespace DalsaNo.CommonControls.UI.ItemsSelection
{
    using DTO;

    public interface ICmbBoxRevit
    {
        ComboBoxRevitVM ComboBoxRevitVMDataContext { get; set; }
    }
}
