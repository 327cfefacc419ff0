// Stand-in for the host's API (Autodesk.Revit.UI): a task dialog writes its text to the console and
// returns its default button.
using System;

namespace Autodesk.Revit.UI
{
    public enum TaskDialogResult { None = 0, Ok = 1, Cancel = 2, Retry = 4, Yes = 6, No = 7, Close = 8, CommandLink1 = 1001, CommandLink2 = 1002, CommandLink3 = 1003, CommandLink4 = 1004 }

    public class TaskDialog
    {
        public TaskDialog(string title) { Title = title; }

        public string Title { get; set; }
        public string MainInstruction { get; set; }
        public string MainContent { get; set; }
        public TaskDialogResult DefaultButton { get; set; } = TaskDialogResult.None;

        public TaskDialogResult Show()
        {
            Console.WriteLine("[TaskDialog] " + Title + ": " + MainInstruction + (string.IsNullOrEmpty(MainContent) ? "" : " " + MainContent));
            return DefaultButton == TaskDialogResult.None ? TaskDialogResult.Close : DefaultButton;
        }

        public static TaskDialogResult Show(string title, string mainInstruction) =>
            new TaskDialog(title) { MainInstruction = mainInstruction, DefaultButton = TaskDialogResult.Close }.Show();
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType { Nothing, Element, PointOnElement, Edge, Face, LinkedElement, Subelement }
}
