using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DalsaNo.BimCore.Enums;
using DalsaNo.BimCore.Filtering;
using DalsaNo.BimCore.Models.BimElement;
using DalsaNo.BimCore.Models.Parameters;
using DalsaNo.BimCore.Services.CategoryProviders;
using DalsaNo.BimTreeCore.Models.Categories;
using DalsaNo.BimTreeCore.Persistance;
using DalsaNo.BimTreeCore.Persistance.SmartSelect;
using DalsaNo.BimTreeCore.Services.CategoryProviders;
using DalsaNo.BimTreeCore.Services.InitialElementsAndCategoryProviders;
using DalsaNo.BimTreeCore.UI.Events;
using DalsaNo.BimTreeCore.ViewModels.ModelPropertiesViewModels;
using DalsaNo.Common.Filtering.Implementations.CriteriaComparers;
using DalsaNo.Common.ValueProviders.Implementations.ParameterValues;
using DalsaNo.CommonControls.UI.DialogService.RevitTaskDialog;
using DalsaNo.ElementExtentions;
using Prism.Events;

namespace LibraryExample
{
    /// <summary>Runs the libraries on a stand-in document and prints what they give.</summary>
    internal static class Program
    {
        private static void Main()
        {
            var doc = new Document("Example");
            // Walls and doors take AddCategory's default type, while dimensions and nodes are
            // given Annotation and AnalyticalModel, so each of the selection's three groups has a
            // category to list.
            var walls = doc.AddCategory("Walls", (long)BuiltInCategory.OST_Walls);
            var doors = doc.AddCategory("Doors", (long)BuiltInCategory.OST_Doors);
            var dimensions = doc.AddCategory("Dimensions", (long)BuiltInCategory.OST_Dimensions, CategoryType.Annotation);
            var nodes = doc.AddCategory("Analytical Nodes", (long)BuiltInCategory.OST_AnalyticalNodes, CategoryType.AnalyticalModel);
            var elements = new List<Element>();
            // The widths 0.5, 1.0 and 3.0 lie on both sides of the 0.75 criterion of the filter
            // below; the dimension and the node get 0.0.
            foreach (var (name, category, value) in new[] { ("Wall 1", walls, 0.5), ("Wall 2", walls, 1.0), ("Door", doors, 3.0), ("Dimension", dimensions, 0.0), ("Node", nodes, 0.0) })
            {
                var e = doc.AddElement(new Element { Name = name, Category = category });
                e.AddParameter("Width", StorageType.Double, value);
                elements.Add(e);
            }
            var docH = new DocumentContainer(new UIApplication(new Autodesk.Revit.ApplicationServices.Application()) { ActiveUIDocument = new UIDocument(doc) });

            Console.WriteLine("== Category selection (walls preselected)");
            var categories = new CategoriesVMProvider(docH, new CategoriesByModelElementsProvider(docH));
            // The walls' id is passed as the preselected category, and the candidates come from
            // the provider built on the same container.
            var selection = new CategoriesSelectionWithGroupingViewModel(docH, categories, new List<int> { (int)BuiltInCategory.OST_Walls }, categories.Provide().ToList());
            // Called as the view would call it on load, before the groups are read.
            selection.ViewLoaded();
            // Each category's count goes through Count, which waits for the background count to
            // finish.
            foreach (var (group, model) in new[] { ("Model", selection.ModelCategories), ("Annotation", selection.AnnotationCategories), ("Analytical", selection.AnalyticalModelCategories) })
                Console.WriteLine($"{group}: " + string.Join(", ", model.AvailableCategories.Select(c => $"{c.Name} ({Count(c)} elements{(c.IsSelected ? ", selected" : "")})")));
            // Selecting all in the model group changes SelectedBuiltInCategories, which is printed
            // next.
            selection.ModelCategories.AllSelected = true;
            Console.WriteLine("After 'all' in the model group: " + string.Join(", ", selection.SelectedBuiltInCategories));

            Console.WriteLine("== Elements and categories from the selection");
            // The UI selection is set to Wall 1 and the door before the provider reads it.
            docH.ActiveUiDocument.Selection.SetElementIds(new List<ElementId> { elements[0].Id, elements[2].Id });
            var fromSelection = new FromSelectionOrPromptToSelectWithGrouping().Provide(docH);
            Console.WriteLine(string.Join(", ", fromSelection.Elements.Select(e => e.E.Name)) + " in " + string.Join(", ", fromSelection.Categories));

            Console.WriteLine("== Model properties grid rows");
            var events = new EventAggregator();
            var properties = new ModelPropertiesViewModel(docH, null, events, null);
            events.GetEvent<TreeNodeSelectedEvent<IEnumerable<IBimElement>>>().Publish(fromSelection.Elements);
            Console.WriteLine(string.Join(", ", properties.Elements.Select(r => r.Display)));

            Console.WriteLine("== Settings repositories");
            // The factory gets the same aggregator that the properties view model listens on.
            var manager = new BimTreeSettingRepositoryFactory(events).Construct(new List<BuiltInCategory> { BuiltInCategory.OST_Walls });
            Console.WriteLine($"{manager.Directory}: current '{manager.CurrentConfig.ConfigurationName}', grouping by {string.Join(", ", manager.CurrentConfig.GroupingParameterGuids)}");
            // Two categories are passed, to show which configuration is picked when more than one
            // category is involved.
            var smart = SmartSelectSettings.GetCurrentConnfig(new List<BuiltInCategory> { BuiltInCategory.OST_Walls, BuiltInCategory.OST_Doors });
            Console.WriteLine($"Smart select, several categories: '{smart.ConfigurationName}' for {string.Join(", ", smart.BuiltInCategories)}");

            Console.WriteLine("== Parameter values and filters");
            // The indexer width[e] gives each element's Width value through this ParamInfo's value
            // provider.
            var width = new ParamInfo(new ParameterValueProvider(new ParameterProvider("Width"))) { Uid = "width", Name = "Width", Source = ParameterSource.Instance, ParamStorageType = StorageType.Double };
            Console.WriteLine(string.Join(", ", elements.Select(e => $"{e.Name}: {width[e]}")));
            Console.WriteLine("Filters offered: " + string.Join(", ", new AvailableFiltersByParamInfoProvider(null).Provide(new[] { width }).Select(f => string.IsNullOrEmpty(f.Name) ? "(no filter)" : f.Name)));
            // The comparer is picked by its name ">", and First throws if no double comparer has
            // that name.
            var wide = new ParameterValueIBimElemFilter { ValueProvider = width.ParameterProvider, CriteriaComparer = CriteriaProvider<Element, Parameter>.GetAllDoubleCriteriaComparers().First(c => c.Name == ">"),
                CriteriaValueConverterToApi = width.ValueConverterToApi, Criteria = 0.75 };
            // Each element is wrapped with only E set.
            Console.WriteLine("Width > 0.75: " + string.Join(", ", elements.Where(e => wide.Belongs(new ElementAndDocInstance { E = e })).Select(e => e.Name)));

            Console.WriteLine("== Dialogs");
            Console.WriteLine("Answer: " + new Dialog().ShowOkCancelDialog("Example", "Apply the settings?"));
        }

        /// <summary>A category's element count, which it counts in the background.</summary>
        private static int Count(CategoryVM category)
        {
            // Reading ElementsCount is what starts the background count; the value read here is
            // discarded.
            _ = category.ElementsCount;
            // Waits at most 5000 ms; the bool from SpinUntil is ignored, so after a timeout the
            // method returns whatever ElementsCount holds at that point.
            SpinWait.SpinUntil(() => category.CountIsValid, 5000);
            return category.ElementsCount;
        }
    }
}
