/*
 * Exposes a parameterless CloseEvent that an implementing view model can raise.
 */
using System;

namespace DalsaNo.CommonControls.UI.MessageBoxEx
 {
    public interface IClosableViewModel
    {
        event Action CloseEvent;
    }
}
