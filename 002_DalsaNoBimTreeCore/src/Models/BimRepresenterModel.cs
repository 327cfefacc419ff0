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
using DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.Events;
using DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.ViewModels;
using DalsaNo.ElementExtentions;
using DalsaNo.Wpf.Extensions.Base;
using Prism.Events;

namespace DalsaNo.BimTreeCore.Models
{
    /// <summary>
    /// The representer window's model: the settings of its category set (Repository), the elements
    /// by category (Nodes, the navigation tree) and the grid of the chosen node's elements
    /// (Properties). The elements are the given ones, else those of the chosen categories in all
    /// documents.
    /// </summary>
    public class BimRepresenterModel : ViewModelBaseWithUIValidation
    {
        private readonly DocumentContainer _docH;
        private readonly ElementsAndCategories _data;
        private readonly IBimTreeSettingRepositoryFactory _settingsFactory;
        private readonly IEventAggregator _eventAggregator;
        private RepositoryManager<BimTreeSettings> _repository;
        private List<CategoryAndElements> _nodes;

        public BimRepresenterModel(DocumentContainer docH, ElementsAndCategories data,
            IBimTreeSettingRepositoryFactory settingsFactory, IEventAggregator eventAggregator, ModelPropertiesViewModel properties)
        {
            _docH = docH;
            _data = data;
            _settingsFactory = settingsFactory;
            _eventAggregator = eventAggregator;
            Properties = properties;
            _eventAggregator.GetEvent<RepositorySaveInvokedEvent>().Subscribe(() => _eventAggregator.GetEvent<RepositorySaveEvent<BimTreeSettings>>().Publish(Repository?.CurrentConfig));
            _eventAggregator.GetEvent<RepositorySaveAsInvokedEvent>().Subscribe(() => _eventAggregator.GetEvent<RepositorySaveAsEvent<BimTreeSettings>>().Publish(Repository?.CurrentConfig));
            _eventAggregator.GetEvent<RepositoryRenameInvokedEvent>().Subscribe(() => _eventAggregator.GetEvent<RepositoryRenameEvent<BimTreeSettings>>().Publish(Repository?.CurrentConfig));
        }

        public ModelPropertiesViewModel Properties { get; }

        public RepositoryManager<BimTreeSettings> Repository
        {
            get => _repository;
            private set => SetProperty(ref _repository, value);
        }

        public List<CategoryAndElements> Nodes
        {
            get => _nodes;
            private set => SetProperty(ref _nodes, value);
        }

        public override void ViewLoaded()
        {
            var categories = _data.Categories?.ToList() ?? new List<BuiltInCategory>();
            var elements = _data.Elements?.Cast<IBimElement>().ToList()
                ?? new ElementsProviderByCategories(_docH.AllDocumentsInfo, new CategoryNotTypeElementsFilterProvider(false, null)).Provide(categories).ToList();
            Nodes = elements.GroupBy(x => x.E.Category?.Id)
                .Select(g => new CategoryAndElements { Cat = g.First().E.Category, Elements = g.ToList() })
                .OrderBy(n => n.Cat?.Name).ToList();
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
