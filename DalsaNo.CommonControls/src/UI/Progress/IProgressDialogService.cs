/*
 * Declares control of a progress dialog. It can be shown with an optional title, a reset flag and
 * a WinForms owner window. It can be driven by ProgressInit, ProgressNext, ProgressValue or
 * ProgressMargue, and its title, status and comment text can be updated. It can also show or hide
 * a cancel button and report whether the user terminated it.
 */
namespace DalsaNo.CommonControls.UI.Progress
{
    using System.Windows.Forms;

    public interface IProgressDialogService
    {
        void BringToFront();

        void Hide();

        void Hide(bool destroy);

        void HideCancelButton();

        bool IsVisible();

        bool IsShown();

        void ProgressInit(int maximum);

        void ProgressMargue();

        void ProgressNext();

        void ProgressValue(int value);

        void SetComment(string text);

        void SetStatus(string text);

        void SetTitle(string title);

        void Show(bool reset, IWin32Window parentWindowHandle);

        void Show(bool reset);

        void Show(string Title, bool reset, IWin32Window parentWindowHandle);

        void Show(string Title, bool reset);

        void ShowCancelButton();

        bool WasTerminatedByUser();
    }
}
