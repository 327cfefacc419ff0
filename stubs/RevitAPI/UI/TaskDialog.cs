// Stand-in for the host's API (Autodesk.Revit.UI): a task dialog writes its text to the console and
// returns its default button, or the next answer queued in Answers (stand-in only).
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.UI
{
    public enum TaskDialogResult { None = 0, Ok = 1, Cancel = 2, Retry = 4, Yes = 6, No = 7, Close = 8, CommandLink1 = 1001, CommandLink2 = 1002, CommandLink3 = 1003, CommandLink4 = 1004 }

    [Flags]
    public enum TaskDialogCommonButtons { None = 0, Ok = 1, Yes = 2, No = 4, Cancel = 8, Retry = 16, Close = 32 }

    public enum TaskDialogIcon { TaskDialogIconNone, TaskDialogIconWarning, TaskDialogIconError, TaskDialogIconInformation, TaskDialogIconShield }

    public enum TaskDialogCommandLinkId { CommandLink1 = 1001, CommandLink2 = 1002, CommandLink3 = 1003, CommandLink4 = 1004 }

    public class TaskDialog
    {
        private readonly List<string> _commandLinks = new List<string>();
        private bool _verificationChecked;

        /// <summary>
        /// Stand-in only: the user's next answers (button, and whether the verification box is ticked),
        /// one a shown dialog, per thread; with none queued a dialog returns its default button, the box unticked.
        /// </summary>
        public static Queue<(TaskDialogResult Result, bool VerificationChecked)> Answers => _answers ??= new Queue<(TaskDialogResult, bool)>();

        [ThreadStatic]
        private static Queue<(TaskDialogResult, bool)> _answers;

        public TaskDialog(string title) { Title = title; }

        public string Title { get; set; }
        public string MainInstruction { get; set; }
        public TaskDialogResult DefaultButton { get; set; } = TaskDialogResult.None;
        public bool TitleAutoPrefix { get; set; } = true;
        public TaskDialogCommonButtons CommonButtons { get; set; }
        public TaskDialogIcon MainIcon { get; set; }
        public string VerificationText { get; set; }

        public void AddCommandLink(TaskDialogCommandLinkId id, string mainContent) => _commandLinks.Add(mainContent);

        public bool WasVerificationChecked() => _verificationChecked;

        public TaskDialogResult Show()
        {
            Console.WriteLine("[TaskDialog] " + Title + ": " + MainInstruction
                + (_commandLinks.Count == 0 ? "" : " [" + string.Join(" | ", _commandLinks) + "]") + (VerificationText == null ? "" : " [ ] " + VerificationText));
            if (Answers.Count > 0)
            {
                var answer = Answers.Dequeue();
                _verificationChecked = answer.VerificationChecked;
                return answer.Result;
            }
            return DefaultButton == TaskDialogResult.None ? TaskDialogResult.Close : DefaultButton;
        }

        public static TaskDialogResult Show(string title, string mainInstruction) =>
            new TaskDialog(title) { MainInstruction = mainInstruction, DefaultButton = TaskDialogResult.Close }.Show();
    }
}
