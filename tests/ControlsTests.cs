/*
 * Checks the Revit task-dialog wrapper and the add-in's string lookup. TaskDialog.Answers is a
 * static queue of pairs of result and ticked check box; each dialog shown takes the next pair, and
 * with the queue empty the default result passed in comes back, so each test leaves the queue
 * empty for the next.
 */
using Autodesk.Revit.UI;
using DalsaNo.CommonControls.UI.DialogService;
using DalsaNo.CommonControls.UI.DialogService.RevitTaskDialog;
using DalsaNo.SmartBrowser.Mui;
using Xunit;

namespace DalsaNo.Tests
{
    public class ControlsTests
    {
        [Fact]
        public void Dialog_ReturnsTheChosenOrTheDefaultResult()
        {
            var dialog = new Dialog();
            TaskDialog.Answers.Enqueue((TaskDialogResult.No, false));
            Assert.Equal(MessageDialogResult.No, dialog.ShowYesNoDialog("t", "answered"));
            Assert.Equal(MessageDialogResult.Cancel, dialog.ShowYesNoCancelDialog("t", "default", MessageDialogResult.Cancel));
            // The first command link answers Skip.
            TaskDialog.Answers.Enqueue((TaskDialogResult.CommandLink1, false));
            Assert.Equal(MessageDialogResult.Skip, dialog.ShowSkipIgnoreCancelDialog("t", "link"));
            // A Yes with the box ticked becomes ApplyToAll.
            TaskDialog.Answers.Enqueue((TaskDialogResult.Yes, true));
            Assert.Equal(MessageDialogResult.ApplyToAll, dialog.ShowYesAppyToAllNoDialog("t", "ticked"));
        }

        [Fact]
        public void Dialog_ApplyToAllSuppressesTheSameCallSiteUntilAnotherDialog()
        {
            var dialog = new Dialog();
            MessageDialogResult Ask() => dialog.ShowOkApplyToAllDialog("t", "same site");
            TaskDialog.Answers.Enqueue((TaskDialogResult.Ok, false));
            TaskDialog.Answers.Enqueue((TaskDialogResult.Ok, true));
            TaskDialog.Answers.Enqueue((TaskDialogResult.Cancel, false));
            // Unticked, then ticked (Apply to All), then skipped without asking.
            Assert.Equal(new[] { MessageDialogResult.OK, MessageDialogResult.ApplyToAll, MessageDialogResult.OK }, new[] { Ask(), Ask(), Ask() });
            // The third Ask was never shown, so its Cancel answer is still queued and the next
            // dialog takes it.
            Assert.Single(TaskDialog.Answers);
            // Another dialog ends the suppression.
            Assert.Equal(MessageDialogResult.Cancel, dialog.ShowOkCancelDialog("t", "other"));
            TaskDialog.Answers.Enqueue((TaskDialogResult.Cancel, false));
            Assert.Equal(MessageDialogResult.Cancel, Ask());
        }

        [Fact]
        public void SmartBrowserMui_ReadsTheAddInStringsAndFallsBackToTheDefault()
        {
            // A known key returns its text unformatted, placeholder included; an unknown key
            // returns the given fallback.
            Assert.Equal("Failed to load family: {0}.", SmartBrowserMui.GetString("messageFailedToLoadFamily", "x"));
            Assert.Equal("fallback", SmartBrowserMui.GetString("noSuchKey", "fallback"));
        }
    }
}
