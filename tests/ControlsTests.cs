using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using Autodesk.Revit.UI;
using DalsaNo.CommonControls.UI.DialogService;
using DalsaNo.CommonControls.UI.DialogService.RevitTaskDialog;
using DalsaNo.SmartBrowser.Mui;
using DalsaNo.Wpf.Extensions.Base;
using DalsaNo.Wpf.Extensions.ObservableCollections;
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
            TaskDialog.Answers.Enqueue((TaskDialogResult.CommandLink1, false));
            Assert.Equal(MessageDialogResult.Skip, dialog.ShowSkipIgnoreCancelDialog("t", "link"));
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
            Assert.Single(TaskDialog.Answers);
            // Another dialog ends the suppression.
            Assert.Equal(MessageDialogResult.Cancel, dialog.ShowOkCancelDialog("t", "other"));
            TaskDialog.Answers.Enqueue((TaskDialogResult.Cancel, false));
            Assert.Equal(MessageDialogResult.Cancel, Ask());
        }

        [Fact]
        public void SmartBrowserMui_ReadsTheAddInStringsAndFallsBackToTheDefault()
        {
            Assert.Equal("Failed to load family: {0}.", SmartBrowserMui.GetString("messageFailedToLoadFamily", "x"));
            Assert.Equal("fallback", SmartBrowserMui.GetString("noSuchKey", "fallback"));
            // A lookup from an assembly without strings resolves to the add-in's table; a missing key without default gives the key.
            Assert.Equal("This command works in a family document only.", Ac.Mui.Localization.GetString("message002"));
            Assert.Equal("noSuchKey", Ac.Mui.Localization.GetString("noSuchKey"));
            Assert.Equal("d", Ac.Mui.Localization.GetString(typeof(ControlsTests).Assembly, "message002", "d"));
        }

        [Fact]
        public void Styles_ShipTheResourceFilesTheirPackUrisName()
        {
            string[] Baml(System.Type type, string name)
            {
                using var reader = new ResourceReader(type.Assembly.GetManifestResourceStream(name));
                return reader.Cast<DictionaryEntry>().Select(e => (string)e.Key).ToArray();
            }
            var styles = Baml(typeof(DalsaNo.Wpf.Styles.ThemeType), "DalsaNo.Wpf.Styles.g.resources");
            Assert.Contains("themes/dimsandspacingvalues.baml", styles);
            Assert.Contains("themes/generaluiresourcesdictionary.baml", styles);
            var controls = Baml(typeof(DalsaNo.Wpf.Controls.Converters.ProductBrand), "DalsaNo.Wpf.Controls.g.resources");
            Assert.Contains("resources/3d_modeling_icon16.ico", controls);
            Assert.Contains("themes/wpfcontrolsresources.baml", controls);
        }

        private class Item : BindableBase
        {
            private int _value;
            public int Value { get => _value; set => SetProperty(ref _value, value); }
        }

        [Fact]
        public void ItemChangeCollections_RelayChangesOfHeldItemsOnly()
        {
            var item = new Item();
            var collection = new TrulyObservableCollectionBindableBase<Item>(new[] { item });
            var changes = 0;
            var replaced = 0;
            collection.ItemPropertyChanged += (s, e) => changes++;
            collection.CollectionChanged += (s, e) => replaced += e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace ? 1 : 0;
            item.Value = 1;
            item.Value = 1;
            collection.Clear();
            item.Value = 2;
            Assert.Equal((1, 1), (changes, replaced));
        }
    }
}
