using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DalsaNo.Common.UI.RevitMenuItems;
using DalsaNo.CommonControls.UI.DialogService;
using DalsaNo.ElementExtentions;
using DalsaNo.SmartBrowser.Applications;
using DalsaNo.SmartBrowser.BusinessLogic.FamilyLoadManagers;
using DalsaNo.SmartBrowser.Commands;
using DalsaNo.SmartBrowser.Common;
using DalsaNo.SmartBrowser.DAL.LibraryReaders.Repositories;
using DalsaNo.SmartBrowser.Models.FamilyLibrary;
using DalsaNo.SmartBrowser.UI.ViewModels.Events;
using DalsaNo.Utilities.AppDomainUtils;
using Prism.Events;
using Xunit;
using RevitApp = Autodesk.Revit.ApplicationServices.Application;

namespace DalsaNo.Tests
{
    public class AddInTests : IDisposable
    {
        /// <summary>The start writes the component's information into the app domain, which other tests read: each test puts it back.</summary>
        private static readonly string[] AppDomainKeys = { "PelreLiaRevitBidExtentionsD80.ComponentName", "PelreLiaRevitBidExtentionsD80.ComponentDisplayName",
            "PelreLiaRevitBidExtentionsD80.DisplayVersion", "PelreLiaRevitBidExtentionsD80.LibraryPath", ConfigAppDomain.DesiredLanguageDomainKey, "SmartBrowserHelpUrl" };
        private readonly object[] _appDomainValues = AppDomainKeys.Select(AppDomain.CurrentDomain.GetData).ToArray();
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "addin-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly UIApplication _uiApp = new UIApplication(new RevitApp());

        public void Dispose()
        {
            for (int i = 0; i < AppDomainKeys.Length; i++)
                AppDomain.CurrentDomain.SetData(AppDomainKeys[i], _appDomainValues[i]);
            Directory.Delete(_dir, true);
        }

        private string File_(string name) => Path.Combine(_dir, name);

        private string FamilyFile(string name, params string[] types)
        {
            var doc = new Document(name, true);
            doc.OwnerFamily.FamilyCategory = doc.AddCategory("Furniture", -2000080);
            foreach (var t in types)
                doc.FamilyManager.NewType(t);
            doc.SaveAs(File_(name + ".rfa"));
            return File_(name + ".rfa");
        }

        private Document ActiveProject()
        {
            var project = new Document("Project");
            _uiApp.ActiveUIDocument = new UIDocument(project);
            return project;
        }

        private static string[] Names(Document doc, Type type) =>
            new FilteredElementCollector(doc).OfClass(type).Select(e => e.Name).OrderBy(n => n).ToArray();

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

        private class Pane : IDockablePaneProvider
        {
            public void SetupDockablePane(DockablePaneProviderData data) => data.VisibleByDefault = false;
        }

        [Fact]
        public void Start_SetsAppInfo_PaneCannotRegisterUnderMono_RibbonStaysEmpty_ShutdownDeletesTemplate()
        {
            var controlled = new UIControlledApplication(_uiApp);
            var app = new StartUp();

            Assert.Equal(Result.Succeeded, app.OnStartup(controlled));

            Assert.Equal(SmartBrowserType.SmartBrowserPro, Core.SmartBrowserVersion);
            Assert.Equal("Smart Browser", ConfigAppDomain.GetComponentDisplayName());
            Assert.Empty(controlled.DockablePanes);
            Assert.Empty(controlled.RibbonPanels);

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
            controlled.RegisterDockablePane(id, "Browser", new Pane());
            var button = (RibbonButton)controlled.CreateRibbonPanel("Browser").AddItem(new PushButtonData("toggle", "Browser", "", typeof(cSmartBrowserVisibilityToggle).FullName));
            var events = new EventAggregator();
            cSmartBrowserVisibilityToggle.SmartBrowserDockDockablePaneId = id;
            cSmartBrowserVisibilityToggle.SetEvent(events);
            cSmartBrowserVisibilityToggle.SmartBorwserDockablePane =
                new DockablePaneToggleButton(id, button, new Bitmap(32, 32), "Shown", new Bitmap(32, 32), "Hidden", ToggleStatus.HiddenFloatable);
            cSmartBrowserVisibilityToggle.SmartBorwserDockablePane.RegisterEvents(controlled);
            string message = "";

            Assert.Equal(Result.Succeeded, new cSmartBrowserVisibilityToggle().Execute(new ExternalCommandData(_uiApp), ref message, new ElementSet()));
            Assert.True(_uiApp.GetDockablePane(id).IsShown());
            Assert.Equal("Shown", button.ItemText);

            new cSmartBrowserVisibilityToggle().Execute(new ExternalCommandData(_uiApp), ref message, new ElementSet());
            Assert.False(_uiApp.GetDockablePane(id).IsShown());
            Assert.Equal(ToggleStatus.Hidden, cSmartBrowserVisibilityToggle.SmartBorwserDockablePane.Status);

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
            var manager = new FamilyModelManager(new DocumentContainer(_uiApp), messages, (uiDoc, family) => loaded = family);

            manager.Load(chair);
            Assert.Equal("Chair", loaded.Name);
            Assert.Equal(new[] { "Oak", "Pine" }, Names(project, typeof(FamilySymbol)));

            manager.LoadTypes(table, new List<oType> { table.Types[1] });
            Assert.Equal(new[] { "Large", "Oak", "Pine" }, Names(project, typeof(FamilySymbol)));
            Assert.Equal("Large", _uiApp.ActiveUIDocument.PlacementRequest.Name);

            manager.Load(new oFamily { FamilyName = "Gone", Path = File_("Gone.rfa") });
            Assert.Single(messages.Shown);
            Assert.Equal(new[] { "Chair", "Table" }, Names(project, typeof(Family)));
        }

        [Fact]
        public void LicensedCommands_StopBehindTheLicenceAndChangeNothing()
        {
            var family = new Document("Box", true);
            family.AddElement(new FillPatternElement { Name = "Hatch" });
            _uiApp.ActiveUIDocument = new UIDocument(family);
            string message = "";

            Assert.Equal(Result.Failed, new cModifyFamilies().Execute(new ExternalCommandData(_uiApp), ref message, new ElementSet()));
            Assert.NotEmpty(message);
            Assert.Equal(new[] { "Hatch" }, Names(family, typeof(FillPatternElement)));

            var project = ActiveProject();
            project.LoadFamily(FamilyFile("Chair", "Oak"), out _);
            FamilyFile("Chair", "Oak", "Pine");
            new FamiliesXmlLibraryRepository(File_("library.xml")).Save(new FamiliesXmlLibrary { Family = { new oFamily { FamilyName = "Chair", Path = File_("Chair.rfa") } } });
            ConfigAppDomain.SetComponentLibaryPath(File_("library.xml"));
            Assert.Equal(Result.Failed, new cUpdateFamiliesFromLibrary().Execute(new ExternalCommandData(_uiApp), ref message, new ElementSet()));
            Assert.Equal(new[] { "Oak" }, Names(project, typeof(FamilySymbol)));
        }
    }
}
