/*
 * Declares the application's message prompts. Each takes a title and text, shows a fixed set of
 * buttons and returns a MessageDialogResult; defaultResult names the preselected answer. The enum
 * below lists every answer, each tagged with a localization key and an English caption.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace DalsaNo.CommonControls.UI.DialogService
{
    public interface IMessageDialogService
    {
        MessageDialogResult ShowYesNoDialog(string title, string text, MessageDialogResult defaultResult = MessageDialogResult.Yes);

        MessageDialogResult ShowYesNoCancelDialog(string title, string text,
            MessageDialogResult defaultResult = MessageDialogResult.Yes);

        /// <summary>
        /// Unlike the other prompts, this one defaults to the negative answer, Cancel.
        /// </summary>
        MessageDialogResult ShowOkCancelDialog(string title, string text, MessageDialogResult defaultResult = MessageDialogResult.Cancel);

        MessageDialogResult ShowOkDialog(string title, string text, MessageDialogResult defaultResult = MessageDialogResult.OK);

        /// <summary>
        /// When omitted, C# fills memberName and sourceLineNumber from the calling member and call
        /// site, so each call site gets its own identity.
        /// </summary>
        MessageDialogResult ShowOkApplyToAllDialog(string title, string text, MessageDialogResult defaultResult = MessageDialogResult.OK,
            [CallerMemberName] string memberName = "", [CallerLineNumber] int sourceLineNumber = 0);

        MessageDialogResult ShowSkipIgnoreCancelDialog(string title, string text,
            MessageDialogResult defaultResult = MessageDialogResult.Cancel);

        MessageDialogResult ShowYesAppyToAllNoDialog(string title, string text,
            MessageDialogResult defaultResult = MessageDialogResult.Yes);
    }

    /// <summary>
    /// Многопарсерное значение для хранения результата работы диалоговового содержания
    /// </summary>
    public enum MessageDialogResult
    {
        [HelperClasses.Localized("globalCaptionYes", "Yes")]
        Yes,
        [HelperClasses.Localized("globalCaptionNo", "No")]
        No,
        [HelperClasses.Localized("buttonOK", "OK")]
        OK,
        [HelperClasses.Localized("buttonCancel", "Cancel")]
        Cancel,
        [HelperClasses.Localized("buttonIgnore", "Ignore")]
        Ignore,
        [HelperClasses.Localized("buttonSkip", "Skip")]
        Skip,
        [HelperClasses.Localized("buttonApplyToAll", "Apply to All")]
        ApplyToAll,
        /// <summary>
        /// Dialog.GetResult can return every value of this enum except this one.
        /// </summary>
        [HelperClasses.Localized("messageUnhandledError", "Unhandled error")]
        UnhandledError
    }
}
