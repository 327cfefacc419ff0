using System;

namespace DalsaNo.Wpf.Extensions.Base
{
    /// <summary>
    /// Base of the window view models: the view calls ViewLoaded once it is shown, asks CanClose
    /// before it closes, and closes itself when the model raises Close.
    /// </summary>
    public abstract class ViewModelBase : BindableBase
    {
        /// <summary>
        /// Raised by CloseView; true when the user confirmed the dialog.
        /// </summary>
        public event Action<bool> Close;

        public virtual void ViewLoaded()
        {
        }

        public virtual bool CanClose(object parameter = null)
        {
            return true;
        }

        public virtual void CloseView(bool result = false)
        {
            Close?.Invoke(result);
        }
    }
}
