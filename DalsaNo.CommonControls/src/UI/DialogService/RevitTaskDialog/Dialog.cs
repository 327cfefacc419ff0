/*
 * Implements the message-dialog service on Revit's TaskDialog through a fluent builder. The
 * builder keeps one dialog, its result and a suppression id in instance fields, so an instance
 * handles one prompt at a time. Every Show... method chains CreateDialog, the setters,
 * ShowTaskDialog and GetResult in that order. The setters act only on a dialog that CreateDialog
 * has built, and GetResult reads the result and checkbox left by the show. SetDefaultButton also
 * presets the result, so a dialog that is never shown reports its default, and a call-site id lets
 * an Apply to All answer suppress the next identical prompt.
 */
using Autodesk.Revit.UI;
using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace DalsaNo.CommonControls.UI.DialogService.RevitTaskDialog
{
    public class Dialog : IMessageDialogService
    {
        /// <summary>
        /// The dialog being built. While it is null, every setter does nothing and ShowTaskDialog
        /// shows nothing; a skipped show sets it back to null.
        /// </summary>
        private TaskDialog _taskDialog;
        /// <summary>
        /// Preset to the default button by SetDefaultButton and overwritten only when Show returns,
        /// so a dialog that is skipped or throws keeps the preset value for GetResult to map.
        /// </summary>
        private TaskDialogResult _taskDialogResult;
        /// <summary>
        /// Call-site id whose dialog is suppressed while it matches; it is kept across calls only
        /// when GetResult restores it.
        /// </summary>
        private string _idToIgnore;
        /// <summary>
        /// Optional callback that receives false before a dialog is shown and true afterwards, even
        /// when Show throws.
        /// </summary>
        private Action<bool> _dialogBoxShowingHandler;

        /// <summary>
        /// Replaces any earlier dialog, so the setters that follow in a chain act on this one.
        /// TitleAutoPrefix false turns off Revit's automatic title prefix.
        /// </summary>
        public Dialog CreateDialog(string title, string text)
        {
            _taskDialog = new TaskDialog(title)
            {
                MainInstruction = text,
                TitleAutoPrefix = false
            };

            return this;
        }

        public Dialog SetDialogBoxShowingHandler(Action<bool> dialogBoxShowingHandler)
        {
            _dialogBoxShowingHandler = dialogBoxShowingHandler;

            return this;
        }

        public Dialog SetCommonButtons(TaskDialogCommonButtons taskDialogCommonButtons)
        {
            if (_taskDialog != null)
            {
                _taskDialog.CommonButtons = taskDialogCommonButtons;
            }

            return this;
        }

        public Dialog SetDefaultButton(TaskDialogResult taskDialogResult)
        {
            if (_taskDialog != null)
            {
                // Assigns one value to both the dialog's default button and the preset result;
                // this is why a skipped dialog answers with its default.
                _taskDialog.DefaultButton = _taskDialogResult = taskDialogResult;
            }

            return this;
        }

        public Dialog SetMainIcon(TaskDialogIcon taskDialogIcon)
        {
            if (_taskDialog != null)
            {
                _taskDialog.MainIcon = taskDialogIcon;
            }

            return this;
        }

        public Dialog SetVerificationText(string verificationText)
        {
            if (_taskDialog != null)
            {
                _taskDialog.VerificationText = verificationText;
            }

            return this;
        }

        public Dialog AddCommandLink(TaskDialogCommandLinkId taskDialogCommandLinkId, string commandLinkText)
        {
            if (_taskDialog != null)
            {
                _taskDialog.AddCommandLink(taskDialogCommandLinkId, commandLinkText);
            }

            return this;
        }

        public Dialog SetDefaultButtonByMessageDialogResult(MessageDialogResult defaultResult)
        {
            SetDefaultButton(MessageDialogResultToTaskDialogResult(defaultResult));

            return this;
        }

        public Dialog ShowTaskDialog(string idToIgnore = null)
        {
            if (_taskDialog != null)
            {
                // Shows unless a non-empty id equals the stored one; a matching id drops the
                // dialog instead, which GetResult then treats as a skipped show.
                if (string.IsNullOrEmpty(idToIgnore) || idToIgnore != _idToIgnore)
                {
                    try
                    {
                        if (_dialogBoxShowingHandler != null)
                        {
                            _dialogBoxShowingHandler(false);
                        }

                        // Any exception from Show is swallowed, leaving _taskDialogResult at the
                        // preset default.
                        _taskDialogResult = _taskDialog.Show();
                    }
                    catch { }
                    finally
                    {
                        if (_dialogBoxShowingHandler != null)
                        {
                            _dialogBoxShowingHandler(true);
                        }
                    }
                }
                else
                {
                    _taskDialog = null;
                }
            }

            // Stored even when null, so any show without an id clears suppression; only
            // back-to-back calls with the same id are skipped.
            _idToIgnore = idToIgnore;

            return this;
        }

        public MessageDialogResult GetResult()
        {
            // Takes the id and clears it. It survives only if Apply to All is checked on OK, or if
            // the dialog was skipped.
            var idToIgnore = _idToIgnore;
            _idToIgnore = null;

            MessageDialogResult messageDialogResult = MessageDialogResult.Yes;

            // None, CommandLink2 and Retry read as Ignore, and CommandLink1 reads as Skip; any
            // value not listed keeps the initial Yes.
            switch (_taskDialogResult)
            {
                case TaskDialogResult.None:
                    messageDialogResult = MessageDialogResult.Ignore;
                    break;
                case TaskDialogResult.Cancel:
                    messageDialogResult = MessageDialogResult.Cancel;
                    break;
                case TaskDialogResult.CommandLink1:
                    messageDialogResult = MessageDialogResult.Skip;
                    break;
                case TaskDialogResult.CommandLink2:
                    messageDialogResult = MessageDialogResult.Ignore;
                    break;
                case TaskDialogResult.Retry:
                    messageDialogResult = MessageDialogResult.Ignore;
                    break;
                case TaskDialogResult.Ok:
                    // OK and Yes read the checkbox. A skipped dialog is null here, so it falls
                    // through to plain OK.
                    if (_taskDialog?.VerificationText != null)
                    {
                        // если чек бокс установлен - то ApplyToAll иначе просто OK
                        if (_taskDialog.WasVerificationChecked())
                        {
                            // Re-arms the id, for example "Run57", so the next
                            // ShowOkApplyToAllDialog from that same call site is skipped.
                            _idToIgnore = idToIgnore;
                            messageDialogResult = MessageDialogResult.ApplyToAll;
                        }
                        else
                        {
                            messageDialogResult = MessageDialogResult.OK;
                        }
                    }
                    else
                    {
                        messageDialogResult = MessageDialogResult.OK;
                    }
                    break;
                case TaskDialogResult.Yes:
                    // A checked box turns Yes into ApplyToAll (the Yes / Apply to All / No dialog).
                    messageDialogResult = _taskDialog?.VerificationText != null && _taskDialog.WasVerificationChecked()
                        ? MessageDialogResult.ApplyToAll
                        : MessageDialogResult.Yes;
                    break;
                case TaskDialogResult.No:
                    messageDialogResult = MessageDialogResult.No;
                    break;
            }

            // если диалога не было - восстановить ID
            if (_taskDialog == null)
            {
                _idToIgnore = idToIgnore;
            }

            return messageDialogResult;
        }

        /// <summary>
        /// Only Yes, No, OK and Cancel have TaskDialog counterparts. Any other value, such as Skip,
        /// gives None, which GetResult maps to Ignore if the dialog is not shown.
        /// </summary>
        public TaskDialogResult MessageDialogResultToTaskDialogResult(MessageDialogResult messageDialogResult)
        {
            TaskDialogResult taskDialogResult = TaskDialogResult.None;

            switch (messageDialogResult)
            {
                case MessageDialogResult.Yes:
                    taskDialogResult = TaskDialogResult.Yes;
                    break;
                case MessageDialogResult.No:
                    taskDialogResult = TaskDialogResult.No;
                    break;
                case MessageDialogResult.OK:
                    taskDialogResult = TaskDialogResult.Ok;
                    break;
                case MessageDialogResult.Cancel:
                    taskDialogResult = TaskDialogResult.Cancel;
                    break;
                default:
                    break;
            }

            return taskDialogResult;
        }

        public MessageDialogResult ShowOkCancelDialog(string title, string text,
            MessageDialogResult defaultResult = MessageDialogResult.Cancel)
        {
            return CreateDialog(title, text)
                .SetCommonButtons(TaskDialogCommonButtons.Ok | TaskDialogCommonButtons.Cancel)
                .SetDefaultButtonByMessageDialogResult(defaultResult)
                .ShowTaskDialog()
                .GetResult();
        }

        public MessageDialogResult ShowOkDialog(string title, string text,
            MessageDialogResult defaultResult = MessageDialogResult.OK)
        {
            return CreateDialog(title, text)
                .SetCommonButtons(TaskDialogCommonButtons.Ok)
                .SetDefaultButtonByMessageDialogResult(defaultResult)
                .SetMainIcon(TaskDialogIcon.TaskDialogIconInformation)
                .ShowTaskDialog()
                .GetResult();
        }
        /// <summary>
        /// метод обрабатывает двойные нажатия в TaskDialog
        /// работает ток при последовательном вызове из одного контекста
        /// метод с параметром ApplyToAll для блочных вопросов
        /// </summary>
        public MessageDialogResult ShowOkApplyToAllDialog(string title, string text,
            MessageDialogResult defaultResult = MessageDialogResult.OK,
            [CallerMemberName] string memberName = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            // The id is the caller's member name followed by its call-site line; for example, Run
            // and 57 give "Run57". The first call shows the dialog, and checking the box before OK
            // returns ApplyToAll and keeps the id. The next call from Run57 is skipped and returns
            // the mapped default, OK by default.
            return CreateDialog(title, text)
                .SetCommonButtons(TaskDialogCommonButtons.Ok)
                .SetDefaultButtonByMessageDialogResult(defaultResult)
                .SetVerificationText(Ac.Mui.Localization.GetString("buttonApplyToAll", "Apply to All"))
                .SetMainIcon(TaskDialogIcon.TaskDialogIconInformation)
                .ShowTaskDialog($"{memberName}{sourceLineNumber}")
                .GetResult();
        }

        public MessageDialogResult ShowSkipIgnoreCancelDialog(string title, string text,
            MessageDialogResult defaultResult = MessageDialogResult.Cancel)
        {
            // Skip and Ignore are command links 1 and 2, which GetResult maps back to Skip and
            // Ignore; Cancel is the only common button.
            return CreateDialog(title, text)
                .SetCommonButtons(TaskDialogCommonButtons.Cancel)
                .SetDefaultButtonByMessageDialogResult(defaultResult)
                .AddCommandLink(TaskDialogCommandLinkId.CommandLink1, Ac.Mui.Localization.GetString("buttonSkip", "Skip"))
                .AddCommandLink(TaskDialogCommandLinkId.CommandLink2, Ac.Mui.Localization.GetString("buttonIgnore", "Ignore"))
                .ShowTaskDialog()
                .GetResult();
        }

        public MessageDialogResult ShowYesAppyToAllNoDialog(string title, string text,
            MessageDialogResult defaultResult = MessageDialogResult.Yes)
        {
            // The checkbox turns Yes into ApplyToAll in GetResult; no id is passed, so no later
            // prompt is suppressed.
            return CreateDialog(title, text)
                .SetCommonButtons(TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No)
                .SetDefaultButtonByMessageDialogResult(defaultResult)
                .SetVerificationText(Ac.Mui.Localization.GetString("buttonApplyToAll", "Apply to All"))
                .ShowTaskDialog()
                .GetResult();
        }

        public MessageDialogResult ShowYesNoCancelDialog(string title, string text,
            MessageDialogResult defaultResult = MessageDialogResult.Yes)
        {
            return CreateDialog(title, text)
                .SetCommonButtons(TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No | TaskDialogCommonButtons.Cancel)
                .SetDefaultButtonByMessageDialogResult(defaultResult)
                .ShowTaskDialog()
                .GetResult();
        }

        public MessageDialogResult ShowYesNoDialog(string title, string text,
            MessageDialogResult defaultResult = MessageDialogResult.Yes)
        {
            return CreateDialog(title, text)
                .SetCommonButtons(TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No)
                .SetDefaultButtonByMessageDialogResult(defaultResult)
                .ShowTaskDialog()
                .GetResult();
        }
    }
}
