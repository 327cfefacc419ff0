/*
 * Drives a flat category checklist dialog. ViewLoaded asks the provider for the categories, gives
 * each CategoryVM this model's private event aggregator and checks those whose id is in the preset
 * list. Each checkbox change is published back through that aggregator, so
 * CategorySelectionChanged keeps the All box in step and SelectedCategoryChanged enforces
 * single-category mode. OK closes the view with true when the base class reports no UI errors, and
 * Close closes it without.
 */
using System.Collections.Generic;
using System.Linq;
using DalsaNo.BimCore.Events;
using DalsaNo.CollectionExtensions;
using DalsaNo.Common.ValueProviders.Interfaces;
using DalsaNo.ElementExtentions;
using DalsaNo.Utilities;
using DalsaNo.Utilities.Extensions;
using DalsaNo.Wpf.Extensions.Base;
using DalsaNo.Wpf.Extensions.ObservableCollections;
using Autodesk.Revit.DB;
using Prism.Events;

namespace DalsaNo.BimTreeCore.Models.Categories
{
  public class CategoriesSelectionSimpleViewModel : ViewModelBaseWithUIValidation
  {
    /// <summary>
    /// A new aggregator per instance, so only this model and its own items exchange selection
    /// events.
    /// </summary>
    private IEventAggregator _eventAggregator;
    private DocumentContainer _docH;
    private IProvider<IEnumerable<CategoryVM>> _categoriesProvider;
    /// <summary>
    /// Matched against Cat.Id.IntOrLong(); null or empty means nothing is pre-checked.
    /// </summary>
    private List<int> _selectedIds;
    private TrulyObservableCollectionBindableBase<CategoryVM> _availableCategories;
    private bool _onlyOneCategory;
    
    public RelayCommandWithRS OkCommand { get; private set; }
    public RelayCommandWithRS CloseCommand { get; private set; }
    
    public TrulyObservableCollectionBindableBase<CategoryVM> AvailableCategories
    {
      get => _availableCategories;
      set => SetProperty(ref _availableCategories, value);
    }

    private bool _allSelected;
    
    public bool AllSelected
    {
      get => _allSelected;
      set
      {
        // Needs AvailableCategories to exist, so it is only usable after ViewLoaded; each item it
        // changes then publishes back to CategorySelectionChanged.
        SetProperty(ref _allSelected, value);
        foreach (var c in AvailableCategories) c.IsSelected = value;
      }
    }
    
    /// <summary>
    /// A lazy query, evaluated again each time it is enumerated, so it reflects the current checks.
    /// </summary>
    public IEnumerable<BuiltInCategory> SelectedCategories => AvailableCategories
      .Where(x => x.IsSelected)
      .Select(x => x.BiC);
    
    public CategoriesSelectionSimpleViewModel(
      DocumentContainer docH,
      IProvider<IEnumerable<CategoryVM>> categoriesProvider,
      List<int> selectedIds,
      bool onlyOneCategory = false)
    {
      _eventAggregator = new EventAggregator();
      _onlyOneCategory = onlyOneCategory;
      _docH = docH;
      _categoriesProvider = categoriesProvider;
      _selectedIds = selectedIds;
      Initialize();
    }

    private void Initialize()
    {
      OkCommand = new RelayCommandWithRS(ExecuteOkCommand, CanExecuteOkCommand);
      CloseCommand = new RelayCommandWithRS(ExecuteCloseCommand);

      // Subscribed here, before Init gives the items this aggregator, so the handlers are in place
      // once items start publishing.
      _eventAggregator?.GetEvent<SelectionChangedEvent<bool>>().Subscribe(CategorySelectionChanged);
      _eventAggregator?.GetEvent<SelectionChangedEvent<ElementId>>().Subscribe(SelectedCategoryChanged);
    }
    private void CategorySelectionChanged(bool value)
    {
      // Unchecking one item clears the All box through the field, not the setter, because the
      // setter would uncheck every other item too.
      if (_allSelected && !value)
      {
        _allSelected = false;
        OnPropertyChanged(nameof(AllSelected));
      }
      else if(!_allSelected)
      {
        // A missing collection counts as all checked; with three items, checking the third while
        // the other two are checked turns All on.
        var allItemsSelected = AvailableCategories?.All(c => c.IsSelected) ?? true;
        if (allItemsSelected)
        {
          _allSelected = true;
          OnPropertyChanged(nameof(AllSelected));
        }
      }
    }

    private void SelectedCategoryChanged(ElementId selectedId)
    {
      // In single-category mode each newly checked item unchecks all others; an item without a
      // category publishes InvalidElementId, which is ignored here.
      if (_onlyOneCategory && selectedId != ElementId.InvalidElementId)
      {
        foreach (var c in AvailableCategories)
        {
          if (c.Cat.Id != selectedId)
          {
            // These unchecks publish only false events, which reach CategorySelectionChanged and
            // not this handler.
            c.IsSelected = false;
          }
        }
      }
    }

    public override void ViewLoaded()
    {
      Init();
    }

    private void Init()
    {
      // The provider is asked again on each ViewLoaded and the collection replaced, so earlier
      // checks are not carried over.
      AvailableCategories = new TrulyObservableCollectionBindableBase<CategoryVM>(_categoriesProvider.Provide().ToList());
      AvailableCategories?.ForEachExt(x => x.EventAggregator = _eventAggregator);
      // Items are checked in collection order after they have the aggregator, so in
      // single-category mode only the last matching item stays checked.
      if (!_selectedIds.IsNullOrEmptyIList())
      {
        AvailableCategories?.ForEachExt(x =>
        {
          if (_selectedIds.Any(id => id == x.Cat.Id.IntOrLong()))
          {
            x.IsSelected = true;
          }
        });
      }
    }
    
    private void OkCommand_CanExecuteChanged(object sender, System.EventArgs e)
    {
      CanExecuteOkCommand(null);
    }

    /// <summary>
    /// OK is enabled only while the base class's _uiErrors is empty.
    /// </summary>
    private bool CanExecuteOkCommand(object obj)
    {
      return !_uiErrors.Any();
    }

    private void ExecuteOkCommand(object obj)
    {
      // CloseView(true) marks confirmation; Close calls it without an argument.
      CloseView(true);
    }

    private void ExecuteCloseCommand(object obj)
    {
      CloseView();
    }
  }
}
