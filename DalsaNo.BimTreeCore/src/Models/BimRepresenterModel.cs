using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using DalsaNo.BimCore.Data;
using DalsaNo.BimCore.Models.BimElement;
using DalsaNo.BimCore.Services.ElementFilterProviders;
using DalsaNo.BimCore.Services.ElementProviders;
using DalsaNo.BimTreeCore.Persistance;
using DalsaNo.BimTreeCore.UI.Events;
using DalsaNo.BimTreeCore.ViewModels.ModelPropertiesViewModels;
using DalsaNo.ElementExtentions;
using Prism.Events;

namespace DalsaNo.BimTreeCore.Models
{
    /// <summary>
    /// The representer window's model: the settings of its category set (Repository), the elements
    /// by category (Nodes, the navigation tree) and the grid of the chosen node's elements
    /// (Properties). The elements are the given ones, else those of the chosen categories in all
    /// documents.
    /// </summary>
    public class BimRepresenterModel : RepresenterModelBase<BimTreeSettings>
    {
        private readonly ElementsAndCategories _data;
        private readonly IBimTreeSettingRepositoryFactory _settingsFactory;

        public BimRepresenterModel(DocumentContainer docH, ElementsAndCategories data,
            IBimTreeSettingRepositoryFactory settingsFactory, IEventAggregator eventAggregator, ModelPropertiesViewModel properties)
            : base(docH, eventAggregator)
        {
            _data = data;
            _settingsFactory = settingsFactory;
            Properties = properties;
        }

        public ModelPropertiesViewModel Properties { get; }

        public override void ViewLoaded()
        {
            var categories = _data.Categories?.ToList() ?? new List<BuiltInCategory>();
            var elements = _data.Elements?.Cast<IBimElement>().ToList()
                ?? new ElementsProviderByCategories(_docH.AllDocumentsInfo, new CategoryNotTypeElementsFilterProvider(false, null)).Provide(categories).ToList();
            SetNodes(elements);
            Repository = _settingsFactory.Construct(categories);
            NodeSelected(elements);
        }

        /// <summary>Shows in the grid the elements of a tree node: a category's, one element, or a list.</summary>
        public void NodeSelected(object node)
        {
            var elements = node is CategoryAndElements c ? c.Elements : node is IBimElement e ? new[] { e } : node as IEnumerable<IBimElement>;
            _eventAggregator.GetEvent<TreeNodeSelectedEvent<IEnumerable<IBimElement>>>().Publish(elements);
        }
    }
}
