/*
 * Exercises the add-in through the Revit API objects the tests build: start-up and shut-down, the
 * pane toggle command, loading families into a project, synchronizing a library file with the
 * files on disk, and a command held back by the licence. Every test works on the _uiApp and file
 * helpers it inherits from FileTestsBase. Start-up writes component information into the app
 * domain, so each test instance records those values when it is constructed and writes them back
 * in Dispose. Several members touched here are static, such as the toggle command's pane id,
 * button and events, the log switch on StartUp and the viewer form, so their values outlive a
 * single test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DalsaNo.Common.UI.RevitMenuItems;
using DalsaNo.Common.Excecutors.Implementations;
using DalsaNo.CommonControls.UI.DialogService;
using DalsaNo.ElementExtentions;
using DalsaNo.Revit.SmartBrowser;
using DalsaNo.Revit.SmartBrowser.LoggerUtilities;
using DalsaNo.SmartBrowser.Applications;
using DalsaNo.SmartBrowser.BusinessLogic.SmartBrowserViewProviders;
using DalsaNo.SmartBrowser.BusinessLogic.FamilyLoadManagers;
using DalsaNo.SmartBrowser.Commands;
using DalsaNo.SmartBrowser.DAL.FamilyManagers;
using DalsaNo.SmartBrowser.Common;
using DalsaNo.SmartBrowser.DAL.LibraryReaders.Repositories;
using DalsaNo.SmartBrowser.Models.FamilyLibrary;
using DalsaNo.SmartBrowser.UI.ViewModels.Events;
using DalsaNo.Utilities.AppDomainUtils;
using Prism.Events;
using Xunit;

namespace DalsaNo.Tests
{
    public class AddInTests : FileTestsBase
    {
        /// <summary>The start writes the component's information into the app domain, which other tests read: each test puts it back.</summary>
        private static readonly string[] AppDomainKeys = { "PelreLiaRevitBidExtentionsD80.ComponentName", "PelreLiaRevitBidExtentionsD80.ComponentDisplayName",
            "PelreLiaRevitBidExtentionsD80.DisplayVersion", "PelreLiaRevitBidExtentionsD80.LibraryPath", ConfigAppDomain.DesiredLanguageDomainKey, "SmartBrowserHelpUrl" };
        /// <summary>
        /// Filled once per test, because xunit builds a new instance for each test, so it holds the
        /// values from before that test ran; a key that had no data is stored as null and written
        /// back as null.
        /// </summary>
        private readonly object[] _appDomainValues = AppDomainKeys.Select(AppDomain.CurrentDomain.GetData).ToArray();

        /// <summary>
        /// Writes each saved value back under the key at the same index, so AppDomainKeys and
        /// _appDomainValues must keep matching order; the base class cleanup runs afterwards.
        /// </summary>
        public override void Dispose()
        {
            for (int i = 0; i < AppDomainKeys.Length; i++)
                AppDomain.CurrentDomain.SetData(AppDomainKeys[i], _appDomainValues[i]);
            base.Dispose();
        }

        /// <summary>
        /// Makes a new document titled Project the active UI document of the shared application,
        /// replacing whatever an earlier step set; family loads and placement requests in these
        /// tests go to this document.
        /// </summary>
        private Document ActiveProject()
        {
            var project = new Document("Project");
            _uiApp.ActiveUIDocument = new UIDocument(project);
            return project;
        }

        /// <summary>
        /// Records the text of every dialog in Shown and answers with the default result it is
        /// given, ignoring titles and extra arguments, so no dialog waits for input and a test can
        /// count what a user would have seen.
        /// </summary>
        private class Messages : IMessageDialogService
        {
            public readonly List<string> Shown = new List<string>();
            private MessageDialogResult Show(string text, MessageDialogResult result) { Shown.Add(text); return result; }
            public MessageDialogResult ShowYesNoDialog(string title, string text, MessageDialogResult d) => Show(text, d);
            public MessageDialogResult ShowYesNoCancelDialog(string title, string text, MessageDialogResult d) => Show(text, d);
            public MessageDialogResult ShowOkCancelDialog(string title, string text, MessageDialogResult d) => Show(text, d);
            public MessageDialogResult ShowOkDialog(string title, string text, MessageDialogResult d) => Show(text, d);
            public MessageDialogResult ShowOkApplyToAllDialog(string title, string text, MessageDialogResult d, string m, int l) => Show(text, d);
            public MessageDialogResult ShowSkipIgnoreCancelDialog(string title, string text, MessageDialogResult d) => Show(text, d);
            public MessageDialogResult ShowYesAppyToAllNoDialog(string title, string text, MessageDialogResult d) => Show(text, d);
        }

        private class PaneProvider : IDockablePaneProvider
        {
            /// <summary>
            /// Hidden by default, so the first toggle in the pane test is expected to show the
            /// pane.
            /// </summary>
            public void SetupDockablePane(DockablePaneProviderData data) => data.VisibleByDefault = false;
        }

        [Fact]
        public void Start_SetsAppInfoAndLogSwitch_PaneCannotRegisterUnderMono_RibbonStaysEmpty_ShutdownDeletesTemplate()
        {
            var controlled = new UIControlledApplication(_uiApp);
            var app = new StartUp();
            // The parameter goes in at index 0 of the current component's parameters before
            // OnStartup reads them and is removed right after, so later tests start without it.
            var logSwitch = new Ac.Products.Parameter { Key = "OnFamilyLoadWriteToLog", Value = "true" };
            CurrentComponent.Component.Parameters.Insert(0, logSwitch);

            Assert.Equal(Result.Succeeded, app.OnStartup(controlled));
            CurrentComponent.Component.Parameters.Remove(logSwitch);

            // Start-up is expected to choose the Pro browser type and store the display name that
            // ConfigAppDomain reads back from the app domain.
            Assert.Equal(SmartBrowserType.SmartBrowserPro, Core.SmartBrowserVersion);
            Assert.Equal("Smart Browser", ConfigAppDomain.GetComponentDisplayName());
            // As the test name states, the pane cannot be registered under Mono, so no dockable
            // pane is recorded; no ribbon panel is created either.
            Assert.Empty(controlled.DockablePanes);
            Assert.Empty(controlled.RibbonPanels);
            ActiveProject();
            // Loads the single Oak type from a family file made on disk; with the switch read at
            // start-up, the load is expected to append the family name to LoadedFamilies.log.
            new FamilyModelManager(new DocumentContainer(_uiApp), new Messages()).LoadType(new oFamily { FamilyName = "Logged chair", Path = FamilyFile("Logged chair", "Oak") }, new oType { Name = "Oak" });
            // The flag is static, so it is turned off at once to keep loads in other tests out of
            // the log.
            Revit.SmartBrowser.Applications.StartUp.OnFamilyLoadWriteToLog = false;
            // EndsWith rather than equality, because the log may already hold other entries; each
            // entry ends with a line break.
            Assert.EndsWith("Logged chair" + Environment.NewLine, File.ReadAllText(Path.Combine(LoggingUtilities.LogFolder, "LoadedFamilies.log")));

            // The folder is created first because WriteAllText needs it; OnShutdown is then
            // expected to succeed and delete this template copy.
            Directory.CreateDirectory(Path.GetDirectoryName(SBGlobalConstants.fullPathTemplateToCopy));
            File.WriteAllText(SBGlobalConstants.fullPathTemplateToCopy, "");
            Assert.Equal(Result.Succeeded, app.OnShutdown(controlled));
            Assert.False(File.Exists(SBGlobalConstants.fullPathTemplateToCopy));
        }

        [Fact]
        public void PaneToggle_ShowsAndHidesThePane_ButtonFollows_HideEventClosesPreview()
        {
            var controlled = new UIControlledApplication(_uiApp);
            var id = new DockablePaneId(Guid.NewGuid());
            controlled.RegisterDockablePane(id, "Browser", new PaneProvider());
            var button = (RibbonButton)controlled.CreateRibbonPanel("Browser").AddItem(new PushButtonData("toggle", "Browser", "", typeof(cSmartBrowserVisibilityToggle).FullName));
            var events = new EventAggregator();
            // The command reads the pane id, the event aggregator and the toggle button from
            // static members, so all three are set, and the button's events registered, before the
            // first Execute.
            cSmartBrowserVisibilityToggle.SmartBrowserDockablePaneId = id;
            cSmartBrowserVisibilityToggle.SetEvent(events);
            cSmartBrowserVisibilityToggle.SmartBrowserToggleButton =
                new DockablePaneToggleButton(id, button, new Bitmap(32, 32), "Shown", new Bitmap(32, 32), "Hidden", ToggleStatus.HiddenFloatable);
            cSmartBrowserVisibilityToggle.SmartBrowserToggleButton.RegisterEvents(controlled);
            string message = "";

            // First run: the pane, hidden by default, is shown and the button takes its Shown
            // text.
            Assert.Equal(Result.Succeeded, new cSmartBrowserVisibilityToggle().Execute(new ExternalCommandData(_uiApp), ref message, new ElementSet()));
            Assert.True(_uiApp.GetDockablePane(id).IsShown());
            Assert.Equal("Shown", button.ItemText);

            // Second run hides the pane again, and the button's status becomes Hidden rather than
            // the HiddenFloatable it started with.
            new cSmartBrowserVisibilityToggle().Execute(new ExternalCommandData(_uiApp), ref message, new ElementSet());
            Assert.False(_uiApp.GetDockablePane(id).IsShown());
            Assert.Equal(ToggleStatus.Hidden, cSmartBrowserVisibilityToggle.SmartBrowserToggleButton.Status);

            // The preview form is kept in a static field; publishing the hide event on the
            // aggregator given to SetEvent is expected to dispose that form and clear the field.
            var preview = DwfxViewerUtils.DWFViewerForm = new Form();
            preview.Show();
            events.GetEvent<SmartBrowserHideEvent>().Publish();
            Assert.True(preview.IsDisposed);
            Assert.Null(DwfxViewerUtils.DWFViewerForm);
        }

        [Fact]
        public void FamilyModelManager_LoadsFamilyAndTypesIntoProject_RequestsPlacement_MissingFileLoadsNothing()
        {
            var project = ActiveProject();
            var chair = new oFamily { FamilyName = "Chair", Path = FamilyFile("Chair", "Oak", "Pine"), Types = { new oType { Name = "Oak" }, new oType { Name = "Pine" } } };
            var table = new oFamily { FamilyName = "Table", Path = FamilyFile("Table", "Small", "Large"), Types = { new oType { Name = "Small" }, new oType { Name = "Large" } } };
            var messages = new Messages();
            Family loaded = null;
            // The third argument receives the UI document and the family to place; here it keeps
            // the last one in loaded.
            var manager = new FamilyModelManager(new DocumentContainer(_uiApp), messages, (uiDoc, family) => loaded = family);

            manager.Load(chair);
            Assert.Equal("Chair", loaded.Name);
            // Load brings in every type the file holds; the expected names are alphabetical, so
            // load order is not what is checked.
            Assert.Equal(new[] { "Oak", "Pine" }, Names(project, typeof(FamilySymbol)));

            // Only table.Types[1], Large, is passed, so Small is not loaded, and the placement
            // request goes to Large.
            manager.LoadTypes(table, new List<oType> { table.Types[1] });
            Assert.Equal(new[] { "Large", "Oak", "Pine" }, Names(project, typeof(FamilySymbol)));
            Assert.Equal("Large", _uiApp.ActiveUIDocument.PlacementRequest.Name);

            // A broken file in a batch is logged; the first family's first type is still offered.
            File.WriteAllText(TempPath("Broken.rfa"), "not a family");
            manager.Load(new LoadFamiliesArgs { Families = { chair, new oFamily { FamilyName = "Broken", Path = TempPath("Broken.rfa") } } });
            // The failure is expected in the log, not in a dialog, so Shown stays empty.
            Assert.Empty(messages.Shown);
            Assert.Equal("Oak", _uiApp.ActiveUIDocument.PlacementRequest.Name);

            // A path with no file behind it shows exactly one message and adds no family: the
            // project still holds only Chair and Table, with neither Broken nor Gone.
            manager.Load(new oFamily { FamilyName = "Gone", Path = TempPath("Gone.rfa") });
            Assert.Single(messages.Shown);
            Assert.Equal(new[] { "Chair", "Table" }, Names(project, typeof(Family)));
        }

        [Fact]
        public void BrowserPane_Synchronize_DropsDeletedFamilyAndRereadsChangedOne()
        {
            // The file on disk has Oak and Pine while the library below lists only Oak for Chair,
            // and Gone points to a file that is never written.
            FamilyFile("Chair", "Oak", "Pine");
            new FamiliesXmlLibraryRepository(TempPath("library.xml")).Save(new FamiliesXmlLibrary
            {
                XmlInformation = new XmlInformation { DateCreated = new DateTime(2000, 1, 1) },
                Family = { new oFamily { FamilyName = "Chair", Path = TempPath("Chair.rfa"), Types = { new oType { Name = "Oak" } } }, new oFamily { FamilyName = "Gone", Path = TempPath("Gone.rfa") } }
            });
            // The view model finds the library through this app-domain value, which Dispose
            // restores.
            ConfigAppDomain.SetComponentLibaryPath(TempPath("library.xml"));
            var pane = new SmartBrowserMainViewModelProvider(SmartBrowserType.SmartBrowserPro, new ActionExecutor(new UIControlledApplication(_uiApp)), new EventAggregator()).Provide();

            // Synchronizing is expected to raise at least one modal window; the helper closes them
            // so the command can finish.
            Assert.NotEmpty(CloseModalWindows(() => pane.SynchronizeCommand.Execute(null)));

            // Gone, whose file is missing, is dropped, and Chair is read again from its file, now
            // with both types.
            Assert.Equal(new[] { "Chair" }, pane.Families.Select(f => f.FamilyName));
            Assert.Equal(new[] { "Oak", "Pine" }, pane.Families[0].Types.Select(t => t.Name));
        }

        [Fact]
        public void LicensedCommand_StopsBehindTheLicenceAndChangesNothing()
        {
            // A document titled Box with one fill pattern, Hatch, made active so the command has
            // something it could change.
            var family = new Document("Box", true);
            family.AddElement(new FillPatternElement { Name = "Hatch" });
            _uiApp.ActiveUIDocument = new UIDocument(family);
            string message = "";

            // Without a licence the command fails with a non-empty message and leaves the document
            // untouched: Hatch is still its only fill pattern.
            Assert.Equal(Result.Failed, new cModifyFamilies().Execute(new ExternalCommandData(_uiApp), ref message, new ElementSet()));
            Assert.NotEmpty(message);
            Assert.Equal(new[] { "Hatch" }, Names(family, typeof(FillPatternElement)));
        }
    }
}
