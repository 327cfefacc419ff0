using System.Collections.Generic;
using System.Linq;
using DalsaNo.BimCore.Data;
using DalsaNo.BimCore.Models.BimElement;
using DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.Events;
using DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.ViewModels;
using DalsaNo.ElementExtentions;
using DalsaNo.Repository.Configuration.Interfaces;
using DalsaNo.Wpf.Extensions.Base;
using Prism.Events;

namespace DalsaNo.BimTreeCore.Models
{
    /// <summary>
    /// What the representer window and the smart-select pane share: the settings of their category
    /// set (Repository), whose save, save-as and rename requests carry its current configuration,
    /// and the elements by category (Nodes).
    /// </summary>
    public abstract class RepresenterModelBase<TSettings> : ViewModelBaseWithUIValidation where TSettings : class, IConfiguration
    {
        protected readonly DocumentContainer _docH;
        protected readonly IEventAggregator _eventAggregator;
        private RepositoryManager<TSettings> _repository;
        private List<CategoryAndElements> _nodes;

        protected RepresenterModelBase(DocumentContainer docH, IEventAggregator eventAggregator)
        {
            _docH = docH;
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<RepositorySaveInvokedEvent>().Subscribe(() => _eventAggregator.GetEvent<RepositorySaveEvent<TSettings>>().Publish(Repository?.CurrentConfig));
            _eventAggregator.GetEvent<RepositorySaveAsInvokedEvent>().Subscribe(() => _eventAggregator.GetEvent<RepositorySaveAsEvent<TSettings>>().Publish(Repository?.CurrentConfig));
            _eventAggregator.GetEvent<RepositoryRenameInvokedEvent>().Subscribe(() => _eventAggregator.GetEvent<RepositoryRenameEvent<TSettings>>().Publish(Repository?.CurrentConfig));
        }

        public RepositoryManager<TSettings> Repository
        {
            get => _repository;
            protected set => SetProperty(ref _repository, value);
        }

        public List<CategoryAndElements> Nodes
        {
            get => _nodes;
            private set => SetProperty(ref _nodes, value);
        }

        /// <summary>Groups the elements into one node a category, sorted by the category's name.</summary>
        protected void SetNodes(IEnumerable<IBimElement> elements)
        {
            Nodes = elements.GroupBy(x => x.E.Category?.Id)
                .Select(g => new CategoryAndElements { Cat = g.First().E.Category, Elements = g.ToList() })
                .OrderBy(n => n.Cat?.Name).ToList();
        }
    }
}
