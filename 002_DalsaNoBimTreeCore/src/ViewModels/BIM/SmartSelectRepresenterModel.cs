using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using DalsaNo.BimCore.Data;
using DalsaNo.BimCore.Models.BimElement;
using DalsaNo.BimCore.Utils;
using DalsaNo.BimTreeCore.Persistance.SmartSelect;
using DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.Events;
using DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.ViewModels;
using DalsaNo.ElementExtentions;
using DalsaNo.Utilities.Extensions;
using DalsaNo.Wpf.Extensions.Base;
using Prism.Events;

namespace DalsaNo.BimTreeCore.ViewModels.BIM
{
    /// <summary>
    /// The smart-select pane's model: the host's current selection by category (Nodes) with the
    /// settings of its category set (Repository); choosing a node selects its elements in the host.
    /// </summary>
    public class SmartSelectRepresenterModel : ViewModelBaseWithUIValidation
    {
        private readonly DocumentContainer _docH;
        private readonly ISmartSelectSettingsRepositoryFactory _settingsFactory;
        private readonly IEventAggregator _eventAggregator;
        private RepositoryManager<SmartSelectSettings> _repository;
        private List<CategoryAndElements> _nodes;

        public SmartSelectRepresenterModel(DocumentContainer docH, ISmartSelectSettingsRepositoryFactory settingsFactory, IEventAggregator eventAggregator)
        {
            _docH = docH;
            _settingsFactory = settingsFactory;
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<RepositorySaveInvokedEvent>().Subscribe(() => _eventAggregator.GetEvent<RepositorySaveEvent<SmartSelectSettings>>().Publish(Repository?.CurrentConfig));
            _eventAggregator.GetEvent<RepositorySaveAsInvokedEvent>().Subscribe(() => _eventAggregator.GetEvent<RepositorySaveAsEvent<SmartSelectSettings>>().Publish(Repository?.CurrentConfig));
            _eventAggregator.GetEvent<RepositoryRenameInvokedEvent>().Subscribe(() => _eventAggregator.GetEvent<RepositoryRenameEvent<SmartSelectSettings>>().Publish(Repository?.CurrentConfig));
        }

        /// <summary>The view that starts the model when it loads; without one, the view starts it on SetModel.</summary>
        public object ParentView { get; set; }

        public RepositoryManager<SmartSelectSettings> Repository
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
            var elements = SelectionUtils.GetValidSelectedElements(_docH.ActiveUiDocument).Cast<IBimElement>().ToList();
            Nodes = elements.GroupBy(x => x.E.Category?.Id)
                .Select(g => new CategoryAndElements { Cat = g.First().E.Category, Elements = g.ToList() })
                .OrderBy(n => n.Cat?.Name).ToList();
            Repository = _settingsFactory.Construct(Nodes.Where(n => n.Cat != null).Select(n => (BuiltInCategory)n.Cat.Id.IntOrLong()).ToList());
        }

        /// <summary>Selects in the host the elements of a tree node: a category's or one element.</summary>
        public void NodeSelected(object node)
        {
            var elements = node is CategoryAndElements c ? c.Elements : node is IBimElement e ? new[] { e } : Enumerable.Empty<IBimElement>();
            _docH.ActiveUiDocument.Selection.SetElementIds(elements.Where(x => x.Doc == _docH.Doc).Select(x => x.E.Id).ToList());
        }
    }
}
