/*
 * Checks the category, selection, settings, tree and property view models of the BIM tree against
 * one in-memory document built for each test: two walls and a wall type, a door, a dimension and
 * an analytical node, in four categories spread over the model, annotation and analytical model
 * types. _docH wraps a UI application whose active document is that document, and the providers
 * and view models read elements and the current selection through it. Settings are written under a
 * temporary folder that the constructor empties and points XDG_CONFIG_HOME to, so each test starts
 * with no saved configuration.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DalsaNo.BimCore.Data;
using DalsaNo.BimCore.Models.BimElement;
using DalsaNo.BimCore.Services.CategoryProviders;
using DalsaNo.BimTreeCore.Models;
using DalsaNo.BimTreeCore.Models.Categories;
using DalsaNo.BimTreeCore.Persistance;
using DalsaNo.BimTreeCore.Persistance.SmartSelect;
using DalsaNo.BimTreeCore.Services.CategoryProviders;
using DalsaNo.BimTreeCore.Services.InitialElementsAndCategoryProviders;
using DalsaNo.BimTreeCore.UI.Events;
using DalsaNo.BimTreeCore.ViewModels.BIM;
using DalsaNo.BimTreeCore.ViewModels.ModelPropertiesViewModels;
using DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.Events;
using DalsaNo.ElementExtentions;
using Prism.Events;
using Xunit;

namespace DalsaNo.Tests
{
    public class BimTreeTests
    {
        private readonly Document _doc = new Document();
        private readonly DocumentContainer _docH;
        /// <summary>
        /// Kept to compare element ids in the selection tests.
        /// </summary>
        private readonly Element _wall, _door, _dimension;

        public BimTreeTests()
        {
            // Settings folders go to a temporary application data folder (Mono reads XDG_CONFIG_HOME).
            var settings = Path.Combine(Path.GetTempPath(), "dalsano-bimtree-tests");
            // Emptied on every construction, so repository files saved by one test never reach
            // another.
            if (Directory.Exists(settings))
                Directory.Delete(settings, true);
            // Set for the whole process, so any code that reads this variable later in the run
            // uses the temporary folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", settings);
            var walls = _doc.AddCategory("Walls", (long)BuiltInCategory.OST_Walls);
            var doors = _doc.AddCategory("Doors", (long)BuiltInCategory.OST_Doors);
            var dimensions = _doc.AddCategory("Dimensions", (long)BuiltInCategory.OST_Dimensions, CategoryType.Annotation);
            _doc.AddCategory("Analytical Nodes", (long)BuiltInCategory.OST_AnalyticalNodes, CategoryType.AnalyticalModel);
            _wall = _doc.AddElement(new Element { Name = "Wall 1", Category = walls });
            _doc.AddElement(new Element { Name = "Wall 2", Category = walls });
            // An element type in the Walls category: the category count and the Walls node are
            // expected to leave it out, giving two walls.
            _doc.AddElement(new ElementType { Name = "Wall type", Category = walls });
            _door = _doc.AddElement(new Element { Name = "Door", Category = doors });
            _dimension = _doc.AddElement(new Element { Name = "Dimension", Category = dimensions });
            // The analytical node gets its category back from the document by its built-in value.
            _doc.AddElement(new Element { Name = "Node", Category = Category.GetCategory(_doc, BuiltInCategory.OST_AnalyticalNodes) });
            _docH = new DocumentContainer(new UIApplication(new Autodesk.Revit.ApplicationServices.Application()) { ActiveUIDocument = new UIDocument(_doc) });
        }

        // A list, as xunit under Mono compares enum arrays wrongly.
        private static List<BuiltInCategory> Bics(params BuiltInCategory[] categories) => categories.ToList();

        /// <summary>
        /// Calls its callback and then throws, so a test can count how often the element count is
        /// attempted.
        /// </summary>
        private class FailingProvider : DalsaNo.BimCore.Services.ElementProviders.IIBimElementsByCategoriesProvider
        {
            private readonly Action _onCall;
            public FailingProvider(Action onCall) { _onCall = onCall; }
            public IEnumerable<IBimElement> Provide(List<BuiltInCategory> categories) { _onCall(); throw new InvalidOperationException("count failed"); }
        }

        /// <summary>
        /// Builds new providers on each call, so every Provide gives separate category view models
        /// with their own selection.
        /// </summary>
        private CategoriesVMProvider Categories() => new CategoriesVMProvider(_docH, new CategoriesByModelElementsProvider(_docH));

        [Fact]
        public void CategoriesAreSortedCountedAndSelectedAllOrOne()
        {
            var categories = Categories().Provide().ToList();
            // Sorted by name whatever the category type, so index 3 is Walls and index 0 is
            // Analytical Nodes.
            Assert.Equal(new[] { "Analytical Nodes", "Dimensions", "Doors", "Walls" }, categories.Select(c => c.Name));
            var walls = categories[3];
            // Reading ElementsCount starts the count in the background; CountIsValid turns true
            // when it ends, which is waited for up to five seconds.
            _ = walls.ElementsCount;
            Assert.True(SpinWait.SpinUntil(() => walls.CountIsValid, 5000));
            // Wall 1 and Wall 2; the wall type is not counted.
            Assert.Equal(2, walls.ElementsCount);

            // A failed count is not started again when a binding rereads the count on its change.
            int calls = 0, changes = 0;
            var nodes = categories[0];
            nodes.ElementsByCategoriesProvider = new FailingProvider(() => Interlocked.Increment(ref calls));
            // Each change makes the handler read the count again, as a binding would; the cap of
            // 20 changes stops the loop if counts kept restarting.
            nodes.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(CategoryVM.ElementsCount) && Interlocked.Increment(ref changes) < 20) _ = nodes.ElementsCount; };
            _ = nodes.ElementsCount;
            Assert.True(SpinWait.SpinUntil(() => changes > 0, 5000));
            // After a further 300 ms the provider has still been called once, so the failure did
            // not start a new count.
            Thread.Sleep(300);
            Assert.Equal(1, calls);

            var group = new CategoriesSelectionViewModel(categories);
            // Setting AllSelected selects every category; clearing one clears AllSelected, and
            // selecting it again sets AllSelected back.
            group.AllSelected = true;
            Assert.All(categories, c => Assert.True(c.IsSelected));
            categories[1].IsSelected = false;
            Assert.False(group.AllSelected);
            categories[1].IsSelected = true;
            Assert.True(group.AllSelected);

            // With OnlyOneCategory, selecting Doors at index 2 and then Walls at index 3 leaves
            // only Walls selected.
            var single = new CategoriesSelectionViewModel(Categories().Provide().ToList()) { OnlyOneCategory = true };
            single.AvailableCategories[2].IsSelected = true;
            single.AvailableCategories[3].IsSelected = true;
            Assert.Equal(Bics(BuiltInCategory.OST_Walls), single.SelectedBuildInCategories);
        }

        [Fact]
        public void PreselectedIdsAreSelectedAndGroupsSplitByCategoryType()
        {
            // Categories are passed as the int values of their built-in categories.
            var ids = new List<int> { (int)BuiltInCategory.OST_Walls, (int)BuiltInCategory.OST_Doors, (int)BuiltInCategory.OST_Dimensions };
            var simple = new CategoriesSelectionSimpleViewModel(_docH, Categories(), ids);
            // ViewLoaded is called before the selection is read, and the selection comes in name
            // order; AllSelected stays false because Analytical Nodes is not among the ids.
            simple.ViewLoaded();
            Assert.Equal(Bics(BuiltInCategory.OST_Dimensions, BuiltInCategory.OST_Doors, BuiltInCategory.OST_Walls), simple.SelectedCategories);
            Assert.False(simple.AllSelected);
            // The last argument allows one category: of the three ids only Walls, last by name,
            // stays selected.
            var one = new CategoriesSelectionSimpleViewModel(_docH, Categories(), ids, true);
            one.ViewLoaded();
            Assert.Equal(Bics(BuiltInCategory.OST_Walls), one.SelectedCategories);

            // Categories are split by category type into model, annotation and analytical groups;
            // the selection lists the model group first and then annotation, so Dimensions follows
            // Walls.
            var grouped = new CategoriesSelectionWithGroupingViewModel(_docH, Categories(), ids, Categories().Provide().ToList());
            grouped.ViewLoaded();
            Assert.Equal(new[] { "Doors", "Walls" }, grouped.ModelCategories.AvailableCategories.Select(c => c.Name));
            Assert.Equal("Dimensions", grouped.AnnotationCategories.AvailableCategories.Single().Name);
            Assert.Equal("Analytical Nodes", grouped.AnalyticalModelCategories.AvailableCategories.Single().Name);
            Assert.Equal(Bics(BuiltInCategory.OST_Doors, BuiltInCategory.OST_Walls, BuiltInCategory.OST_Dimensions), grouped.SelectedBuiltInCategories);
        }

        [Fact]
        public void SettingsRepositoriesWriteTheDefaultAndKeepASavedChange()
        {
            var walls = new List<BuiltInCategory> { BuiltInCategory.OST_Walls };
            var events = new EventAggregator();
            // For a single category the settings folder is named after it, and the first
            // construction writes one file holding the default configuration with a fixed GUID.
            var manager = new BimTreeSettingRepositoryFactory(events).Construct(walls);
            Assert.Equal("OST_Walls", Path.GetFileName(manager.Directory));
            Assert.Contains("<ConfigurationName>Default Configuration</ConfigurationName>", File.ReadAllText(Directory.GetFiles(manager.Directory, "*.xml").Single()));
            Assert.Equal("0EC90590-6D95-4331-9497-B92743FE3FC9", manager.CurrentConfig.GUID);

            var config = manager.CurrentConfig;
            // Publishing the save event on the aggregator the factory got writes the change; a
            // factory on a new aggregator then reads three column entries, the default's two plus
            // Custom, and the static GetCurrentConnfig sees it too.
            config.ColumnParameterGuids.Add("Custom");
            events.GetEvent<RepositorySaveEvent<BimTreeSettings>>().Publish(config);
            var again = new BimTreeSettingRepositoryFactory(new EventAggregator()).Construct(walls);
            Assert.Equal(3, again.CurrentConfig.ColumnParameterGuids.Count);
            Assert.Equal("Custom", BimTreeSettings.GetCurrentConnfig(walls).ColumnParameterGuids.Last());

            var several = new List<BuiltInCategory> { BuiltInCategory.OST_Walls, BuiltInCategory.OST_Doors };
            // With more than one category the folder is MultiCategories, and the smart-select
            // settings keep both categories.
            var smart = new SmartSelectSettingRepositoryFactory(events).Construct(several);
            Assert.Equal("MultiCategories", Path.GetFileName(smart.Directory));
            Assert.Equal(several, SmartSelectSettings.GetCurrentConnfig(several).BuiltInCategories);
            Assert.Equal("SYMBOL_NAME_PARAM-ElementInstance--1--1002002", smart.CurrentConfig.GroupingParameterGuids[0]);

            // Both tools keep their files in one folder: a save-as in one leaves the other's choice.
            var treeEvents = new EventAggregator();
            // The tree's save-as under the new name is followed by a smart-select save-as in the
            // same folder; the tree's current configuration for these categories must stay By
            // level.
            var tree = new BimTreeSettingRepositoryFactory(treeEvents).Construct(several);
            tree.NewName = "By level";
            treeEvents.GetEvent<RepositorySaveAsEvent<BimTreeSettings>>().Publish(tree.CurrentConfig);
            events.GetEvent<RepositorySaveAsEvent<SmartSelectSettings>>().Publish(smart.CurrentConfig);
            Assert.Equal("By level", BimTreeSettings.GetCurrentConnfig(several).ConfigurationName);
        }

        [Fact]
        public void RepresenterShowsNodesByCategoryAndAChosenNodesRows()
        {
            var events = new EventAggregator();
            var properties = new ModelPropertiesViewModel(_docH, null, events, null);
            var data = new ElementsAndCategories { Categories = Bics(BuiltInCategory.OST_Walls, BuiltInCategory.OST_Doors) };
            var model = new BimRepresenterModel(_docH, data, new BimTreeSettingRepositoryFactory(events), events, properties);
            // Nodes exist only after ViewLoaded, one per category sorted by name, so Nodes[1] is
            // Walls; selecting it fills the properties with the two walls but not the wall type.
            model.ViewLoaded();
            Assert.Equal(new[] { "Doors", "Walls" }, model.Nodes.Select(n => n.Cat.Name));
            model.NodeSelected(model.Nodes[1]);
            Assert.Equal(new[] { "Wall 1", "Wall 2" }, properties.Elements.Select(r => r.Display));
        }

        [Fact]
        public void SmartSelectKeepsBuiltInCategoriesAndSelectsAChosenNode()
        {
            // The imported category is created with a name only; it gets a node but is expected to
            // stay out of the saved built-in categories.
            var imported = _doc.AddElement(new Element { Name = "Import", Category = _doc.AddCategory("Imported drawing") });
            _docH.ActiveUiDocument.Selection.SetElementIds(new List<ElementId> { _wall.Id, imported.Id, _door.Id });
            var model = new SmartSelectRepresenterModel(_docH, new SmartSelectSettingRepositoryFactory(new EventAggregator()), new EventAggregator());
            model.ViewLoaded();
            Assert.Equal(new[] { "Doors", "Imported drawing", "Walls" }, model.Nodes.Select(n => n.Cat.Name));
            Assert.Equal(Bics(BuiltInCategory.OST_Doors, BuiltInCategory.OST_Walls), model.Repository.CurrentConfig.BuiltInCategories);
            // Selecting the Doors node replaces the UI selection with the door alone.
            model.NodeSelected(model.Nodes[0]);
            Assert.Equal(new[] { _door.Id }, _docH.ActiveUiDocument.Selection.GetElementIds());
        }

        [Fact]
        public void ModelPropertiesShowOneRowAPublishedElement()
        {
            var events = new EventAggregator();
            var model = new ModelPropertiesViewModel(_docH, null, events, null);
            var elements = new[] { _wall, _door }.Select(e => new ElementAndDocInstance { E = e }).ToList();
            // The rows follow the published order, Wall 1 then Door, and each row's Key is its
            // element's UID.
            events.GetEvent<TreeNodeSelectedEvent<IEnumerable<IBimElement>>>().Publish(elements);
            Assert.Equal(new[] { "Wall 1", "Door" }, model.Elements.Select(r => r.Display));
            Assert.Equal(elements[0].UID, model.Elements[0].Key);

            var changed = new List<string>();
            model.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            // A value change in one row is reported as a single change of Elements.
            model.Elements[1].RaiseValueChanged();
            Assert.Equal(new[] { "Elements" }, changed);
        }

        [Fact]
        public void SelectionGivesItsValidElementsAndTheirCategories()
        {
            // The first element type in the document is the wall type; it sits between the two
            // elements in the selection.
            var type = new FilteredElementCollector(_doc).WhereElementIsElementType().FirstElement();
            _docH.ActiveUiDocument.Selection.SetElementIds(new List<ElementId> { _dimension.Id, type.Id, _wall.Id });
            // The prompting provider keeps the dimension and the wall, drops the type, and gives
            // their categories in selection order.
            var selected = new FromSelectionOrPromptToSelectWithGrouping().Provide(_docH);
            Assert.Equal(new[] { _dimension.Id, _wall.Id }, selected.Elements.Select(e => e.E.Id));
            Assert.Equal(Bics(BuiltInCategory.OST_Dimensions, BuiltInCategory.OST_Walls), selected.Categories);

            // With the same selection, FromSelectionWithGrouping is expected to give Walls and
            // Doors as categories while offering all four.
            var all = new FromSelectionWithGrouping().Provide(_docH);
            Assert.Equal(Bics(BuiltInCategory.OST_Walls, BuiltInCategory.OST_Doors), all.Categories);
            Assert.Equal(new[] { "Analytical Nodes", "Dimensions", "Doors", "Walls" }, all.AvailableCategories.Select(c => c.Name));
        }
    }
}
