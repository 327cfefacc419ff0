/*
 * Listens on the event aggregator for two things: tree-node selections, which become a fresh
 * collection of display rows, and parameter-list changes, which rebuild the grid's columns.
 * Whenever either parameter list is set, the columns are rebuilt from scratch, with grouping
 * columns first and then selected ones, and no parameter appears twice. A "ValueChanged"
 * notification from any row is passed on as a change of Elements. Exceptions in these handlers are
 * caught and dropped.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;

using Prism.Events;

using DalsaNo.Wpf.Extensions.Base;
using DalsaNo.Wpf.Extensions.ObservableCollections;
using DalsaNo.BimCore.Models.BimElement;
using DalsaNo.Common.Excecutors.Interfaces;
using DalsaNo.Repository.Data.Factory.Interfaces;
using DalsaNo.BimTreeCore.UI.Events;
using DalsaNo.BimTreeCore.UI.Model;
using DalsaNo.ElementExtentions;
using DalsaNo.BimCore.Models.Parameters;
using DalsaNo.BimCore.Enumerations;

namespace DalsaNo.BimTreeCore.ViewModels.ModelPropertiesViewModels {
  public class ModelPropertiesViewModel : ViewModelBase {

    /// <summary>
    /// When false, setting either parameter list still updates DisplayGroup but leaves the grid's
    /// columns untouched.
    /// </summary>
    public bool ManageColumnsEnabled { get; set; } = true;

    private DocumentContainer _docH = null;
    private IExecutor<System.Action> _taskExecutor = null;
    private IEventAggregator _eventAggregator = null;
    private IFactory<object,IParamInfo> _columnFactory = null;

    private ObservableCollectionWithItemChangeEvent<BimElementDisplayModel> _elements;
    // The WPF-typed state is kept in object fields, and the column factory (of DataGridColumn) is
    // taken as a factory of object, so the model also runs where WPF is missing.
    private object _selectedCells = null;
    private object _parentView;
    public ModelPropertiesView ParentView { get => (ModelPropertiesView)_parentView; set => _parentView = value; }
    public IEventAggregator EventAggregator { get { return _eventAggregator; } set { _eventAggregator = value; } }
    public ObservableCollectionWithItemChangeEvent<BimElementDisplayModel> Elements {
      set { SetProperty(ref _elements, value); }
      get { return _elements; }
    }
    public List<DataGridCell> SelectedCells {
      set { SetProperty(ref _selectedCells, value); }
      get { return (List<DataGridCell>)_selectedCells; }
    }

    private List<IParamInfo> _groupingParameters;
    public List<IParamInfo> GroupingParameters {
      set {
        SetProperty(ref _groupingParameters, value);
        // Grouping parameters are marked Grouping and selected ones Column, so when one list is set
        // again its parameters take that list's display group.
        _groupingParameters?.ForEach(x => x.DisplayGroup = DisplayGroupType.Grouping);
        ManageColumns();
      }
      get { return _groupingParameters; }
    }

    private List<IParamInfo> _selectedParameters;
    public List<IParamInfo> SelectedParameters {
      set { 
        SetProperty(ref _selectedParameters, value);
        _selectedParameters?.ForEach(x => x.DisplayGroup = DisplayGroupType.Column);
        ManageColumns();
      }
      get { return _selectedParameters; }
    } 

    /// <summary>
    /// The constructor subscribes at once, so eventAggregator must be non-null or construction
    /// throws.
    /// </summary>
    public ModelPropertiesViewModel(
      DocumentContainer docH, 
      IExecutor<System.Action> taskExecutor, 
      IEventAggregator eventAggregator, 
      IFactory<object, IParamInfo> columnFactory) {

      _docH = docH;
      _taskExecutor = taskExecutor;
      _eventAggregator = eventAggregator;
      _columnFactory = columnFactory;

      SubscribeEvents();
    }

    private void SubscribeEvents() {
      _eventAggregator.GetEvent<TreeNodeSelectedEvent<IEnumerable<IBimElement>>>().Subscribe(VisibleElementsChanged);
      _eventAggregator.GetEvent<SelectedParametersChanged<List<IParamInfo>>>().Subscribe(GenerateColumns);
    }

    private void GenerateColumns(List<IParamInfo> parameters) {
      // Assigning through the property setter marks the list as Column and rebuilds the columns.
      SelectedParameters = parameters;
    }

    private void VisibleElementsChanged(IEnumerable<IBimElement> elements) {
      // Elements is set to null first; if a later step throws, Elements keeps whatever was built
      // up to that point.
      Elements = null;
      try {
        Elements = new ObservableCollectionWithItemChangeEvent<BimElementDisplayModel>();
        // Null or empty input leaves an empty collection with no item-change handler attached.
        // Otherwise each element becomes a row whose id is the UID string and whose name is
        // E.Name.
        if (elements != null && elements.Any()) {
          foreach (var element in elements) {
            Elements.Add(new BimElementDisplayModel(element.UID.ToString(), element.E.Name, element));
          }
          Elements.ItemPropertyChanged += ElementsItemPropertyChanged;
        }
      } catch { }
    }

    private void ManageColumns() {
      if (ManageColumnsEnabled) {
        try {
          ParentView?.PropertiesDataGrid?.Columns?.Clear();
          // Removes from the selected list, which is the caller's own list, every parameter that
          // Equals a grouping parameter. For example, grouping [A] and selected [A,B] become
          // columns A then B, and the selected list is left as [B].
          _selectedParameters?.RemoveAll(x => _groupingParameters?.Any((gp) => gp.Equals(x)) ?? false);
          _groupingParameters?.ForEach(p => AddColumn(p));
          _selectedParameters?.ForEach(p => AddColumn(p));

        } catch { }
      }
    }

    private void AddColumn(IParamInfo p) {
      // The factory returns object; any result that is not a DataGridColumn is skipped.
      var column = _columnFactory.Construct(p) as DataGridColumn;
      if (column != null) {
        // The "== false" test adds the column only when the grid exists and no column has the same
        // header. Headers are compared as object references. A missing view yields null rather
        // than false, so nothing is added.
        if (ParentView?.PropertiesDataGrid?.Columns?.Any(c => c.Header == column.Header) == false)
          ParentView?.PropertiesDataGrid.Columns.Add(column);        
      }
    }
    private void ElementsItemPropertyChanged(object sender, PropertyChangedEventArgs e) {
      try {
        // Only a row's "ValueChanged", raised by RaiseValueChanged, is passed on as a change of
        // Elements; every other row property change is ignored.
        if (sender is BimElementDisplayModel && e.PropertyName == "ValueChanged") {
          OnPropertyChanged(nameof(Elements));
        }
      } catch { }
    }

  }
}
