/*
 * Exercises the family-library synchronizer and the family cleaner against family and project
 * files written to the shared temporary folder. The Synchronize helper saves a library XML, runs
 * RfaFamilySynchronizer on it with a recorder capturing the report rows, and each synchronization
 * test then reloads the XML to check which entries survived and what was read into them. The
 * cleaner tests build documents whose elements are either referenced or not, run FamilyCleaner
 * while CloseModalWindows dismisses and records any dialog, and compare the names left in each
 * element class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DalsaNo.CommonControls.UI.DialogService.RevitTaskDialog;
using DalsaNo.CommonControls.UI.Progress;
using DalsaNo.CommonControls.UI.ReportService;
using DalsaNo.CommonControls.UI.ReportViews;
using DalsaNo.ElementExtentions;
using DalsaNo.Revit.SmartBrowser;
using DalsaNo.Revit.SmartBrowser.XMLDataClases;
using DalsaNo.SmartBrowser.DAL.LibraryReaders.Repositories;
using DalsaNo.SmartBrowser.DAL.LibraryReaders.RfaFilesReader;
using DalsaNo.SmartBrowser.Models;
using DalsaNo.SmartBrowser.Models.BrowserSettings;
using DalsaNo.SmartBrowser.Models.FamilyLibrary;
using DalsaNo.SmartBrowser.Mui;
using Xunit;

namespace DalsaNo.Tests
{
    public class LibraryTests : FileTestsBase
    {
        /// <summary>
        /// Keeps the report rows instead of showing a view, so tests can count them by group; Items
        /// stays null when the synchronizer produces no report, which the empty-library test relies
        /// on.
        /// </summary>
        private class ReportRecorder : IReportService
        {
            public List<SimpleReportItemViewModel> Items;
            public void ShowExportReportView(List<SimpleReportItemViewModel> exportMessages, Dictionary<string, string> parameters) => Items = exportMessages;
        }

        /// <summary>
        /// Storage defaults to Local; the web test passes Web so that Path holds an address rather
        /// than a file path.
        /// </summary>
        private (RfaReaderResult, ReportRecorder) Synchronize(FamiliesXmlLibrary library, LibraryStorageType storage = LibraryStorageType.Local)
        {
            new FamiliesXmlLibraryRepository(TempPath("library.xml")).Save(library);
            // Backdating the saved XML lets a test tell whether synchronization rewrote it: if the
            // write time is still this fixed old value, nothing was saved.
            File.SetLastWriteTime(TempPath("library.xml"), new DateTime(2001, 1, 1));
            var report = new ReportRecorder();
            // Families are read from the temporary folder itself and extra files go to its
            // previews subfolder; with 3D DWF creation switched on, the first test expects a .dwfx
            // named after the family to appear in previews.
            var args = new RfaReaderArgs
            {
                LibLocation = new LibraryLocation { LibraryFile = TempPath("library.xml"), StorageType = storage, FamiliesLocations = { _dir }, ExtraFilesLocations = { TempPath("previews") } },
                Config = new LibraryConfig { Create3DDwfOnSynchronization = true },
                FamiliesDir = _dir,
                ExtraFilesDirectory = TempPath("previews"),
                XmlInfo = new XmlInformation { DateCreated = DateTime.Now.AddYears(-1) },
            };
            // Only the report service is a recorder; the dialog and progress services are the real
            // ones, so a dialog they show would need closing.
            var synchronizer = new RfaFamilySynchronizer(new DocumentContainer(_uiApp), new Dialog(), new ProgressDialogService(),
                new FamiliesXmlLibraryRepositoryFactory(), new LibraryManager(), report);
            return (synchronizer.Provide(args), report);
        }

        [Fact]
        public void Synchronize_DropsMissingUpdatesChangedReadsSystemTypesAndReports()
        {
            // The previews folder must exist before the PNG files below are written into it and
            // before synchronization puts generated files there.
            Directory.CreateDirectory(TempPath("previews"));
            // Door's entry carries an older DateModified than the file, so it is expected to be
            // re-read: its types become Single and Double and it gains a PNG and a DWFX.
            var door = FamilyDoc("Door", "Single", "Double");
            door.AddElement(new View3D { Name = "View 1" });
            door.SaveAs(TempPath("Door.rfa"));
            // Chair's DateModified equals the file's write time, so the test expects its stored
            // type Old to survive instead of being replaced by Oak.
            FamilyDoc("Chair", "Oak").SaveAs(TempPath("Chair.rfa"));
            File.WriteAllText(TempPath("previews/Chair.png"), "");
            // Gone.rfa is never written; the test expects the entry dropped and this orphaned
            // preview deleted with it.
            File.WriteAllText(TempPath("previews/Gone.png"), "");
            // The stale system entry Wall old points at this project, and after synchronization it
            // is replaced by entries read from the project's wall type and drafting view, each
            // with FilePath set to the project.
            var project = new Document("Project");
            project.AddElement(new WallType { Name = "Wall 200" });
            project.AddElement(new ViewDrafting { Name = "Detail 1" });
            project.SaveAs(TempPath("Project.rvt"));

            var (result, report) = Synchronize(new FamiliesXmlLibrary
            {
                Family =
                {
                    new oFamily { FamilyName = "Door", Path = TempPath("Door.rfa"), DateModified = "2000-01-01T00:00:00" },
                    new oFamily { FamilyName = "Chair", Path = TempPath("Chair.rfa"), PNGPath = TempPath("previews/Chair.png"), Types = { new oType { Name = "Old" } },
                        DateModified = File.GetLastWriteTime(TempPath("Chair.rfa")).ToString("s") },
                    new oFamily { FamilyName = "Gone", Path = TempPath("Gone.rfa"), PNGPath = TempPath("previews/Gone.png") },
                    new oFamily { FamilyName = "Wall old", SystemFamily = true, Path = TempPath("Project.rvt"), FilePath = TempPath("Project.rvt"), DateModified = "2000-01-01T00:00:00" },
                }
            });

            Assert.Equal(ReadStatus.Success, result.State);
            var saved = new FamiliesXmlLibraryRepository(TempPath("library.xml")).Load().Family;
            // Kept families stay in their original order, followed by the system entries read from
            // the project.
            Assert.Equal(new[] { "Door", "Chair", "Wall 200", "Detail 1" }, saved.Select(f => f.FamilyName));
            Assert.False(File.Exists(TempPath("previews/Gone.png")));
            Assert.Equal(new[] { "Single", "Double" }, saved[0].Types.Select(t => t.Name));
            Assert.True(File.Exists(saved[0].PNGPath));
            Assert.Equal(TempPath("previews/Door.dwfx"), saved[0].DWFXPath);
            Assert.True(File.Exists(saved[0].DWFXPath));
            Assert.Equal("Old", saved[1].Types.Single().Name);
            Assert.Equal("Views", saved[3].Category);
            Assert.All(saved.Skip(2), f => Assert.Equal(TempPath("Project.rvt"), f.FilePath));

            // Rows are grouped by their localized heading; the expected counts are four entries in
            // the library, one removed for the missing file and one modified for the outdated
            // Door.
            var counts = report.Items.GroupBy(i => i.Group).ToDictionary(g => g.Key, g => g.Count());
            Assert.Equal(4, counts[SmartBrowserMui.GetString("messageElementsinLibrary")]);
            Assert.Equal(1, counts[SmartBrowserMui.GetString("messageRemovedNonexistentFamiliesfromLibrary")]);
            Assert.Equal(1, counts[SmartBrowserMui.GetString("messageModifiedFamiliesinLibrary")]);
        }

        [Fact]
        public void Synchronize_WebLibrary_ReadsEachFileFoundInTheFamiliesFolderByName()
        {
            FamilyFile("Door", "Single");
            // The address ends in Door.rfa, matching the file in the families folder; the test
            // expects types to be read from that file while the stored Path stays the address.
            string address = "https://library.example/families/Door.rfa";

            var (result, _) = Synchronize(new FamiliesXmlLibrary { Family = { new oFamily { FamilyName = "Door", Path = address } } }, LibraryStorageType.Web);

            Assert.Equal(ReadStatus.Success, result.State);
            var saved = new FamiliesXmlLibraryRepository(TempPath("library.xml")).Load().Family.Single();
            Assert.Equal(address, saved.Path);
            Assert.Equal("Single", saved.Types.Single().Name);
        }

        [Fact]
        public void Synchronize_SystemEntriesOfAProjectOutsideTheFamiliesFolders_AreDroppedAndSaved()
        {
            // Appending to _dir rather than combining with it puts the project beside the
            // temporary folder, outside every families folder, so Dispose will not remove it and
            // the finally block must.
            string outside = _dir + "-Project.rvt";
            new Document("Project").SaveAs(outside);
            Directory.CreateDirectory(TempPath("previews"));
            FamilyFile("Chair", "Oak");
            File.WriteAllText(TempPath("previews/Chair.png"), "");
            try
            {
                // The system entry refers to the outside project, so it is expected to be dropped
                // while the library is still saved with Chair alone.
                var (result, _) = Synchronize(new FamiliesXmlLibrary
                {
                    Family =
                    {
                        new oFamily { FamilyName = "Chair", Path = TempPath("Chair.rfa"), PNGPath = TempPath("previews/Chair.png"), DateModified = File.GetLastWriteTime(TempPath("Chair.rfa")).ToString("s") },
                        new oFamily { FamilyName = "Wall 200", SystemFamily = true, Path = outside, FilePath = outside },
                    }
                });

                Assert.Equal(ReadStatus.Success, result.State);
                Assert.Equal(new[] { "Chair" }, new FamiliesXmlLibraryRepository(TempPath("library.xml")).Load().Family.Select(f => f.FamilyName));
            }
            finally
            {
                File.Delete(outside);
            }
        }

        [Fact]
        public void Synchronize_EmptyLibrary_StaysFailedAndIsNotSaved()
        {
            // A library with no entries is expected to fail without touching the XML's write time
            // and without any report.
            var (result, report) = Synchronize(new FamiliesXmlLibrary());

            Assert.Equal(ReadStatus.Failed, result.State);
            Assert.Equal(new DateTime(2001, 1, 1), File.GetLastWriteTime(TempPath("library.xml")));
            Assert.Null(report.Items);
        }

        /// <summary>
        /// A family with used and unused items of each kind: the used ones are referenced by a
        /// filled region, an extrusion, a category and a placed nested family (Leg), whose own
        /// document uses the subcategory "Hardware" and holds an unused line pattern, material and
        /// nested family; the unused nested family Handle is of the category that a family-type
        /// parameter names, and another family-type parameter has no value.
        /// </summary>
        private Document PurgeSample()
        {
            // Knob is written first because Leg and Table both load it; neither places it, so it
            // is unused in both.
            FamilyFile("Knob", "Knob 1");
            var leg = FamilyDoc("Leg", "Leg 1");
            var hardware = leg.AddCategory("Hardware", 0, CategoryType.Model, leg.OwnerFamily.FamilyCategory);
            // Screw uses the Hardware subcategory, so Leg's own document references it, while Dot,
            // Steel and Knob below stay unused there.
            leg.AddElement(new Element { Name = "Screw" }).AddParameter("Subcategory", StorageType.ElementId, hardware.Id, BuiltInParameter.FAMILY_ELEM_SUBCATEGORY);
            leg.AddElement(new LinePatternElement { Name = "Dot" });
            leg.AddElement(new Material { Name = "Steel", Category = leg.AddCategory("Materials", (long)BuiltInCategory.OST_Materials) });
            leg.LoadFamily(TempPath("Knob.rfa"), out _);
            leg.SaveAs(TempPath("Leg.rfa"));
            var handle = FamilyDoc("Handle", "Handle 1");
            // Furniture is the category that the family-type parameters in Table name, which is
            // how the unplaced Handle counts as used.
            handle.OwnerFamily.FamilyCategory = handle.AddCategory("Furniture", -2000080);
            handle.SaveAs(TempPath("Handle.rfa"));

            var doc = FamilyDoc("Table", "Table 1");
            var generic = doc.OwnerFamily.FamilyCategory;
            var materials = doc.AddCategory("Materials", (long)BuiltInCategory.OST_Materials);
            var dash = doc.AddElement(new LinePatternElement { Name = "Dash" });
            doc.AddElement(new LinePatternElement { Name = "Dot" });
            // Legs refers to Dash, which keeps that line pattern; Dot has no user.
            doc.AddCategory("Legs", 0, CategoryType.Model, generic).SetLinePatternId(dash.Id, GraphicsStyleType.Projection);
            // Hardware has no user in Table itself, yet the test expects it kept, matching the
            // subcategory that Screw in the nested Leg uses, while Spare goes.
            doc.AddCategory("Hardware", 0, CategoryType.Model, generic);
            doc.AddCategory("Spare", 0, CategoryType.Model, generic);
            var solid = doc.AddElement(new FillPatternElement { Name = "Solid" });
            doc.AddElement(new FillPatternElement { Name = "Hatch" });
            var asset = doc.AddElement(new AppearanceAssetElement { Name = "Oak look" });
            doc.AddElement(new AppearanceAssetElement { Name = "Steel look" });
            var oak = doc.AddElement(new Material { Name = "Oak", Category = materials, AppearanceAssetId = asset.Id });
            doc.AddElement(new Material { Name = "Steel", Category = materials });
            // The placed region uses this type and the type's fill parameter uses Solid, so Solid
            // survives through two references while Hatch has none.
            var regionType = doc.AddElement(new FilledRegionType { Name = "Region" });
            regionType.AddParameter("Fill", StorageType.ElementId, solid.Id, BuiltInParameter.FILL_PATTERN_ID_PARAM);
            doc.AddElement(new FilledRegion()).ChangeTypeId(regionType.Id);
            // Top references the Legs subcategory and the Oak material, and Oak in turn holds the
            // Oak look asset, so all three are used.
            var extrusion = doc.AddElement(new Element { Name = "Top" });
            extrusion.AddParameter("Subcategory", StorageType.ElementId, doc.Settings.Categories.get_Item("Generic Models").SubCategories.get_Item("Legs").Id, BuiltInParameter.FAMILY_ELEM_SUBCATEGORY);
            extrusion.AddParameter("Material", StorageType.ElementId, oak.Id, BuiltInParameter.MATERIAL_ID_PARAM);
            doc.LoadFamily(TempPath("Leg.rfa"), out Family legFamily);
            doc.LoadFamily(TempPath("Knob.rfa"), out _);
            doc.LoadFamily(TempPath("Handle.rfa"), out Family handleFamily);
            // Handle type is set to Handle's only symbol; Spare type is added for the same
            // category but left without a value.
            var handleType = doc.FamilyManager.AddParameter("Handle type", new ForgeTypeId(), handleFamily.FamilyCategory, false);
            doc.FamilyManager.Set(handleType, handleFamily.GetFamilySymbolIds().Single());
            doc.FamilyManager.AddParameter("Spare type", new ForgeTypeId(), handleFamily.FamilyCategory, false);
            doc.AddElement(new FamilyInstance()).ChangeTypeId(legFamily.GetFamilySymbolIds().Single());
            return doc;
        }

        [Fact]
        public void CleanFamily_UnusedOnly_KeepsUsedItemsAndRemovesTheRest()
        {
            var doc = PurgeSample();

            // _dir holds no settings file here, so Load gives its defaults; every kind checked
            // below is purged, and no dialog is expected to appear.
            Assert.Empty(CloseModalWindows(() => new FamilyCleaner().CleanFamily(_uiApp, doc, null, PurgeSettingsXML.Load(_dir), true)));

            Assert.Equal(new[] { "Dash" }, Names(doc, typeof(LinePatternElement)));
            Assert.Equal(new[] { "Solid" }, Names(doc, typeof(FillPatternElement)));
            Assert.Equal(new[] { "Oak" }, Names(doc, typeof(Material)));
            Assert.Equal(new[] { "Oak look" }, Names(doc, typeof(AppearanceAssetElement)));
            // Handle 1 survives only through the family-type parameter, while Knob is loaded but
            // never placed or named and is expected to be gone.
            Assert.Equal(new[] { "Handle 1", "Leg 1" }, Names(doc, typeof(FamilySymbol)));
            Assert.DoesNotContain("Knob", Names(doc, typeof(Family)));
            Assert.Equal(new[] { "Hardware", "Legs" }, doc.Settings.Categories.get_Item("Generic Models").SubCategories.Select(c => c.Name).OrderBy(n => n));
            // The Leg family is opened from the cleaned document to show that its own unused line
            // pattern, material and nested family were purged as well.
            var leg = doc.EditFamily(new FilteredElementCollector(doc).OfClass(typeof(Family)).Cast<Family>().Single(f => f.Name == "Leg"));
            Assert.Empty(Names(leg, typeof(LinePatternElement)).Concat(Names(leg, typeof(Material))).Concat(Names(leg, typeof(FamilySymbol))));
        }

        [Theory]
        [InlineData(true, ".RFA")]
        [InlineData(false, ".rfa")]
        public void CleanFamily_GivenPath_WritesPurgedFamilyBackAndDeletesOrKeepsOld(bool deleteBackup, string extension)
        {
            var doc = FamilyDoc("Box");
            doc.AddElement(new FillPatternElement { Name = "Hatch" });
            doc.SaveAs(TempPath("Box" + extension));
            // This placeholder only occupies the name with (1), so a kept backup must take the
            // next free number, (2).
            File.WriteAllText(TempPath("Box (1)" + extension), "backup of an earlier purge");

            Assert.Empty(CloseModalWindows(() => new FamilyCleaner().CleanFamily(_uiApp, null, TempPath("Box" + extension), new PurgeSettingsXML(), deleteBackup)));

            Assert.Empty(Names(Document.Load(TempPath("Box" + extension)), typeof(FillPatternElement)));
            // The intermediate copy with the _sa suffix must not be left behind in either case.
            Assert.False(File.Exists(TempPath("Box_sa" + extension)));
            Assert.Equal(!deleteBackup, File.Exists(TempPath("Box (2)" + extension)));
            // When kept, the backup holds the family as it was before purging, Hatch included.
            if (!deleteBackup)
                Assert.Equal(new[] { "Hatch" }, Names(Document.Load(TempPath("Box (2)" + extension)), typeof(FillPatternElement)));
        }

        [Fact]
        public void PurgeSettings_ReadFromTheFile_ChooseWhatGoes()
        {
            // Only fill patterns are switched off in the settings file, so Hatch stays while the
            // line pattern Dot is still purged.
            File.WriteAllText(TempPath(PurgeSettingsXML.FileName), "<PurgeSettingsXML><FillPatterns>false</FillPatterns></PurgeSettingsXML>");
            var doc = FamilyDoc("Box");
            doc.AddElement(new FillPatternElement { Name = "Hatch" });
            doc.AddElement(new LinePatternElement { Name = "Dot" });

            new FamilyCleaner().CleanFamily(_uiApp, doc, null, PurgeSettingsXML.Load(_dir), true);

            Assert.Equal(new[] { "Hatch" }, Names(doc, typeof(FillPatternElement)));
            Assert.Empty(Names(doc, typeof(LinePatternElement)));
        }

        [Fact]
        public void CleanFamily_ProjectDocument_IsRefusedWithMessage()
        {
            var project = new Document("Project");
            project.AddElement(new FillPatternElement { Name = "Hatch" });
            // A project document is expected to be refused with a dialog, leaving its fill pattern
            // untouched.
            var shown = CloseModalWindows(() => new FamilyCleaner().CleanFamily(_uiApp, project, null, new PurgeSettingsXML(), true));

            Assert.NotEmpty(shown);
            Assert.Single(Names(project, typeof(FillPatternElement)));
        }
    }
}
