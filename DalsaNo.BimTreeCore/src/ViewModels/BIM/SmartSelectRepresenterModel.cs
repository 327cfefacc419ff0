using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using DalsaNo.BimCore.Data;
using DalsaNo.BimCore.Models.BimElement;
using DalsaNo.BimCore.Utils;
using DalsaNo.BimTreeCore.Models;
using DalsaNo.BimTreeCore.Persistance.SmartSelect;
using DalsaNo.ElementExtentions;
using DalsaNo.Utilities.Extensions;
using Prism.Events;

namespace DalsaNo.BimTreeCore.ViewModels.BIM
{
    /// <summary>
    /// The smart-select pane's model: the host's current selection by category (Nodes) with the
    /// settings of its category set (Repository); choosing a node selects its elements in the host.
    /// </summary>
    public class SmartSelectRepresenterModel : RepresenterModelBase<SmartSelectSettings>
    {
        private readonly ISmartSelectSettingsRepositoryFactory _settingsFactory;

        public SmartSelectRepresenterModel(DocumentContainer docH, ISmartSelectSettingsRepositoryFactory settingsFactory, IEventAggregator eventAggregator)
            : base(docH, eventAggregator)
        {
            _settingsFactory = settingsFactory;
        }

        /// <summary>The view that starts the model when it loads; without one, the view starts it on SetModel.</summary>
        public object ParentView { get; set; }

        public override void ViewLoaded()
        {
            var elements = SelectionUtils.GetValidSelectedElements(_docH.ActiveUiDocument).Cast<IBimElement>().ToList();
            SetNodes(elements);
            Repository = _settingsFactory.Construct(Nodes.Where(n => n.Cat != null && n.Cat.Id.IntOrLong() < 0).Select(n => (BuiltInCategory)n.Cat.Id.IntOrLong()).ToList());
        }

        /// <summary>Selects in the host the elements of a tree node: a category's or one element.</summary>
        public void NodeSelected(object node)
        {
            var elements = node is CategoryAndElements c ? c.Elements : node is IBimElement e ? new[] { e } : Enumerable.Empty<IBimElement>();
            _docH.ActiveUiDocument.Selection.SetElementIds(elements.Where(x => x.Doc == _docH.Doc).Select(x => x.E.Id).ToList());
        }
    }
}
