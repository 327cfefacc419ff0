/*
 * Adapts the single static ProgressBar.Progress window to IProgressDialogService. Nearly every
 * member forwards straight to that window. The only state kept here is the title, which SetTitle
 * and the titled Show store and the untitled Show overloads reuse. Owner window arguments are
 * accepted but not passed on.
 */
using System.Windows.Forms;
using DalsaNo.ProgressBar;

namespace DalsaNo.CommonControls.UI.Progress
{
    /// <summary>
    /// The add-in's progress window (DalsaNo.ProgressBar.Progress) as a progress dialog service.
    /// The window stays on top, so an owner is not needed.
    /// </summary>
    public class ProgressDialogService : IProgressDialogService
    {
        /// <summary>
        /// The title stays empty until SetTitle or a titled Show sets it, and the untitled Show
        /// overloads pass it on as it stands.
        /// </summary>
        private string _title = "";

        public void BringToFront() => ProgressBar.Progress.BringToFront();
        public void Hide() => ProgressBar.Progress.Hide();
        public void Hide(bool destroy) => ProgressBar.Progress.Hide(destroy);
        public void HideCancelButton() => ProgressBar.Progress.HideCancelButton();
        /// <summary>
        /// IsVisible and IsShown both read the window's IsShown, so they always agree.
        /// </summary>
        public bool IsVisible() => ProgressBar.Progress.IsShown;
        public bool IsShown() => ProgressBar.Progress.IsShown;
        public void ProgressInit(int maximum) => ProgressBar.Progress.ProgressInit(maximum);
        public void ProgressMargue() => ProgressBar.Progress.ProgressMargue();
        public void ProgressNext() => ProgressBar.Progress.ProgressNext();
        public void ProgressValue(int value) => ProgressBar.Progress.ProgressValue(value);
        public void SetComment(string text) => ProgressBar.Progress.SetComment(text);
        /// <summary>
        /// Status text goes to the same comment line as SetComment, so each call replaces what the
        /// other wrote.
        /// </summary>
        public void SetStatus(string text) => ProgressBar.Progress.SetComment(text);
        public void SetTitle(string title) => _title = title;
        /// <summary>
        /// The owner handle is ignored here and in the titled overload, because every Show path
        /// ends in Show(string, bool).
        /// </summary>
        public void Show(bool reset, IWin32Window parentWindowHandle) => Show(_title, reset);
        public void Show(bool reset) => Show(_title, reset);
        public void Show(string Title, bool reset, IWin32Window parentWindowHandle) => Show(Title, reset);

        /// <summary>Shows the window without its cancel button; reset starts the bar again.</summary>
        public void Show(string Title, bool reset)
        {
            // The title is kept so that a later untitled Show reuses it.
            _title = Title;
            ProgressBar.Progress.Show(Title, false);
            // With reset, the bar restarts with a maximum of 100, whatever an earlier ProgressInit
            // set.
            if (reset)
                ProgressBar.Progress.ProgressInit(100);
        }

        public void ShowCancelButton() => ProgressBar.Progress.ShowCancelButton();
        public bool WasTerminatedByUser() => ProgressBar.Progress.IsCancelled;
    }
}
