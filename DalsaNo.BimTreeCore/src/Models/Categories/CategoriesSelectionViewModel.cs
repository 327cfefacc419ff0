/*
 * Keeps a checklist for one group of categories, with an All box and an optional single-category
 * mode, and has no commands of its own. The constructor takes the items up front, gives each this
 * instance's private aggregator, subscribes the two selection handlers and wraps the items in an
 * observable collection. Item checkbox changes come back through that aggregator; the selected
 * lists are read on demand from the current checks.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DalsaNo.BimCore.Events;
using DalsaNo.CollectionExtensions;
using DalsaNo.Wpf.Extensions.Base;
using Autodesk.Revit.DB;
using Prism.Events;

namespace DalsaNo.BimTreeCore.Models.Categories
{
  public class CategoriesSelectionViewModel : ViewModelBaseWithUIValidation
  {
    private bool _onlyOneCategory;
    /// <summary>
    /// Only stored for binding; this class does not read it.
    /// </summary>
    private bool _categoriesGroupVisible;

    public bool OnlyOneCategory
    {
      get => _onlyOneCategory;
      // Set after construction by an object initializer; the handlers read the field when each
      // event arrives, so the change still takes effect.
      set => SetProperty(ref _onlyOneCategory, value);
    }

    public bool CategoriesGroupVisible
    {
      get => _categoriesGroupVisible;
      set => SetProperty(ref _categoriesGroupVisible, value);
    }

    private IEventAggregator _eventAggregator;
    private IEnumerable<CategoryVM> _categories;
    private ObservableCollection<CategoryVM> _availableCategories;

    public ObservableCollection<CategoryVM> AvailableCategories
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
        SetProperty(ref _allSelected, value);
        // Each item this changes publishes its new value back to CategorySelectionChanged.
        foreach (var c in AvailableCategories) c.IsSelected = value;
      }
    }

    public List<BuiltInCategory> SelectedBuildInCategories
    {
      get
      {
        // Null-conditional over the whole chain: null while there is no collection, otherwise a
        // new list on each read.
        return AvailableCategories
          ?.Where(x => x.IsSelected)
          .Select(x => x.BiC)
          .ToList();
      }
    }
    public List<Category> SelectedCategories
    {
      get
      {
        return AvailableCategories
          ?.Where(x => x.IsSelected)
          .Select(x => x.Cat)
          .ToList();
      }
    }
    public CategoriesSelectionViewModel(IEnumerable<CategoryVM> categories)
    {
      _eventAggregator = new EventAggregator();
      _categories = categories;
      // Replaces any aggregator the items already had, so their events now reach only this
      // instance.
      _categories?.ForEachExt(x => x.EventAggregator = _eventAggregator);
      Initialize();

      AvailableCategories = new ObservableCollection<CategoryVM>(_categories);
    }

    private void Initialize()
    {
      _eventAggregator?.GetEvent<SelectionChangedEvent<bool>>().Subscribe(CategorySelectionChanged);
      _eventAggregator?.GetEvent<SelectionChangedEvent<ElementId>>().Subscribe(SelectedCategoryChanged);
    }

    private void CategorySelectionChanged(bool value)
    {
      // Unchecking any item clears All through the field so the other items keep their checks.
      if (_allSelected && !value)
      {
        _allSelected = false;
        OnPropertyChanged(nameof(AllSelected));
      }
      else if(!_allSelected)
      {
        // With no collection this counts as all checked; otherwise All turns on once the last
        // unchecked item is checked.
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
      // Checking an item in single-category mode unchecks every other item in this group only.
      if (_onlyOneCategory && selectedId != ElementId.InvalidElementId)
      {
        foreach (var c in AvailableCategories)
        {
          if (c.Cat.Id != selectedId)
          {
            c.IsSelected = false;
          }
        }
      }
    }
  }
}
