using DalsaNo.Wpf.Extensions.Base;

namespace DalsaNo.CommonControls.DTO
{
    /// <summary>
    /// View model of a combo box of host items (ICmbBoxRevit's data context).
    /// </summary>
    public class ComboBoxRevitVM : BindableBase
    {
    }
}
