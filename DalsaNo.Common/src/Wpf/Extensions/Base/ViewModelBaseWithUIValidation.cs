using System.Collections.Generic;

namespace DalsaNo.Wpf.Extensions.Base
{
    /// <summary>
    /// View model whose commands (OK) stay disabled while the view reports validation errors.
    /// </summary>
    public abstract class ViewModelBaseWithUIValidation : ViewModelBase
    {
        /// <summary>
        /// Validation errors of the view's input fields; empty when the input is valid.
        /// </summary>
        protected readonly List<string> _uiErrors = new List<string>();
    }
}
