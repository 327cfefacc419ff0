/*
 * Runs a category dialog split into model, annotation and analytical groups, each a
 * CategoriesSelectionViewModel with its own checklist. ViewLoaded marks the view busy, fetches
 * categories from the provider on a background task when none were passed in, checks the preset
 * ids and then builds the three group models from the shared list. The selection properties merge
 * the groups in the order model, annotation, analytical. A key handler jumps to categories by
 * first letter, and OK or Close end the dialog the same way as the simple model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using DalsaNo.Common.ValueProviders.Interfaces;
using DalsaNo.CommonControls.UI;
using DalsaNo.ElementExtentions;
using DalsaNo.ElementUtils.ExtensionMethods;
using DalsaNo.Utilities;
using DalsaNo.Utilities.Extensions;
using DalsaNo.Wpf.Extensions.Base;
using Autodesk.Revit.DB;

namespace DalsaNo.BimTreeCore.Models.Categories
{
  public class CategoriesSelectionWithGroupingViewModel : ViewModelBaseWithUIValidation
  {
    private DocumentContainer _docH;
    private IProvider<IEnumerable<CategoryVM>> _categoriesProvider;
    private List<CategoryVM> _collectedCategories;
    private List<int> _selectedIds;
    
    /// <summary>
    /// Busy while ViewLoaded collects and groups categories, then None.
    /// </summary>
    private UiState _uiStatus;

    public UiState UiStatus
    {
      get => _uiStatus;
      set => SetProperty(ref _uiStatus, value);
    }

    private bool _showElementsCount;

    public bool ShowElementsCount
    {
      get => _showElementsCount;
      set => SetProperty(ref _showElementsCount, value);
    }
    /// <summary>
    /// This flag and the three visibility flags are copied into the group models only when
    /// ViewLoaded builds them, so later changes do not reach existing groups.
    /// </summary>
    private bool _onlyOneCategory;
    public bool OnlyOneCategory
    {
      get => _onlyOneCategory;
      set => SetProperty(ref _onlyOneCategory, value);
    }

    private bool _modelCategoriesVisible = true;
    public bool ModelCategoriesVisible
    {
      get => _modelCategoriesVisible;
      set => SetProperty(ref _modelCategoriesVisible, value);
    }

    private bool _annotationCategoriesVisible = true;
    public bool AnnotationCategoriesVisible
    {
      get => _annotationCategoriesVisible;
      set => SetProperty(ref _annotationCategoriesVisible, value);
    }

    private bool _analyticalModelCategoriesVisible = true;
    public bool AnalyticalModelCategoriesVisible
    {
      get => _analyticalModelCategoriesVisible;
      set => SetProperty(ref _analyticalModelCategoriesVisible, value);
    }

    /// <summary>
    /// Null until ViewLoaded has run; the selection properties treat a null group as empty.
    /// </summary>
    private CategoriesSelectionViewModel _modelCategories;
    public CategoriesSelectionViewModel ModelCategories
    {
      get => _modelCategories;
      set => SetProperty(ref _modelCategories, value);
    }

    private CategoriesSelectionViewModel _annotationCategories;
    public CategoriesSelectionViewModel AnnotationCategories
    {
      get => _annotationCategories;
      set => SetProperty(ref _annotationCategories, value);
    }

    private CategoriesSelectionViewModel _analyticalModelCategories;
    public CategoriesSelectionViewModel AnalyticalModelCategories
    {
      get => _analyticalModelCategories;
      set => SetProperty(ref _analyticalModelCategories, value);
    }
    public RelayCommandWithRS OkCommand { get; private set; }
    public RelayCommandWithRS CloseCommand { get; private set; }

    public List<BuiltInCategory> SelectedBuiltInCategories
    {
      get
      {
        // Each group's list is read twice and built anew each time; a category present in more
        // than one group would appear once per group.
        var cats = new List<BuiltInCategory>();
        if (ModelCategories?.SelectedBuildInCategories?.Any() == true)
        {
          cats.AddRange(ModelCategories.SelectedBuildInCategories);
        }

        if (AnnotationCategories?.SelectedBuildInCategories?.Any() == true)
        {
          cats.AddRange(AnnotationCategories.SelectedBuildInCategories);
        }
        if (AnalyticalModelCategories?.SelectedBuildInCategories?.Any() == true)
        {
          cats.AddRange(AnalyticalModelCategories.SelectedBuildInCategories);
        }

        return cats;
      }
    }
    public List<Category> SelectedCategories
    {
      get
      {
        var cats = new List<Category>();
        if (ModelCategories?.SelectedCategories?.Any() == true)
        {
          cats.AddRange(ModelCategories.SelectedCategories);
        }

        if (AnnotationCategories?.SelectedCategories?.Any() == true)
        {
          cats.AddRange(AnnotationCategories.SelectedCategories);
        }
        if (AnalyticalModelCategories?.SelectedCategories?.Any() == true)
        {
          cats.AddRange(AnalyticalModelCategories.SelectedCategories);
        }

        return cats;
      }
    }
    /// <summary>
    /// Covers every collected category, grouped or not; null if none were passed in and ViewLoaded
    /// has not run.
    /// </summary>
    public List<Category> AllCategories => _collectedCategories?.Select(x=>x.Cat).ToList();
    
    public CategoriesSelectionWithGroupingViewModel(
      DocumentContainer docH,
      IProvider<IEnumerable<CategoryVM>> categoriesProvider,
      List<int> selectedIds = null,
      List<CategoryVM> availableCategories = null)
    {
      _docH = docH;
      _categoriesProvider = categoriesProvider;
      // A list passed in is used as is, so the preset ids check its own items.
      _collectedCategories = availableCategories;
      _selectedIds = selectedIds;
      Initialize();
    }

    private void Initialize()
    {
      OkCommand = new RelayCommandWithRS(ExecuteOkCommand, CanExecuteOkCommand);
      CloseCommand = new RelayCommandWithRS(ExecuteCloseCommand);
    }

    public override async void ViewLoaded()
    {
      UiStatus = UiState.Busy;
      // A null or empty list makes the provider supply the categories on a thread-pool task, and
      // the result is stored from inside that task.
      if (_collectedCategories.IsNullOrEmptyIList())
      {
        await Task.Run(() =>
        {
          _collectedCategories = _categoriesProvider.Provide().ToList();
        });
      }
      
      // These checks happen before the group models exist, so the single-category and All handlers
      // do not see them, and the All boxes start unchecked even when every item is preset.
      if (!_selectedIds.IsNullOrEmptyIList())
      {
        _collectedCategories?.ForEach(x =>
        {
          if (_selectedIds.Any(id => id == x.Cat.Id.IntOrLong()))
          {
            x.IsSelected = true;
          }
        });
      }
      
      // Each group holds the matching items themselves, not copies; a category matching none of
      // the three tests appears in no group.
      ModelCategories = new CategoriesSelectionViewModel(_collectedCategories.FindAll(c => c.Cat.IsModelElementCategory()))
      {
        OnlyOneCategory = _onlyOneCategory,
        CategoriesGroupVisible = ModelCategoriesVisible
      };
      AnnotationCategories = new CategoriesSelectionViewModel(_collectedCategories.FindAll(c => c.Cat.IsAnnotationCategory()))
      {
        OnlyOneCategory = _onlyOneCategory,
        CategoriesGroupVisible = AnnotationCategoriesVisible
      };
      AnalyticalModelCategories = new CategoriesSelectionViewModel(_collectedCategories.FindAll(c => c.Cat.IsAnalyticalCategory()))
      {
        OnlyOneCategory = _onlyOneCategory,
        CategoriesGroupVisible = AnalyticalModelCategoriesVisible
      };
      UiStatus = UiState.None;
    }
    
    /// <summary>
    /// Jumps to the next category whose name starts with the pressed letter key, searching after
    /// the current row and then wrapping to the top, and also selects that item.
    /// </summary>
    public void CategoriesListDataGrid_OnKeyDown(object sender, KeyEventArgs e)
    {
      try
      {
        if (sender is DataGrid dg)
        {
          // F1 and Return are marked handled so the grid's own handling of them does not run.
          if (e.Key == Key.F1)
          {
            e.Handled = true;
          }
          else if (e.Key == Key.Return)
          {
            e.Handled = true;
          }
          // Key.A to Key.Z are consecutive enum values, and only a grid bound to an
          // ObservableCollection<CategoryVM>, as the group models' lists are, is searched.
          if (e.Key >= Key.A && e.Key <= Key.Z && dg.ItemsSource is ObservableCollection<CategoryVM> dataItems)
          {
            // Only letter keys search; their key name is the letter itself.
            char c = e.Key.ToString().ToUpper()[0];
            int index = 0;
            try
            {
              // With no current row IndexOf returns -1, so the search starts at the top.
              var currentCat = dg.CurrentItem as CategoryVM;
              index = dataItems.IndexOf(currentCat) + 1;
            }
            catch (Exception)
            {
              index = 0;
            }
            // With five rows and the last one current, index becomes 5 and is reset to 0.
            if (index >= dataItems.Count) { index = 0; }
            bool ok = false;
            // For Doors, Floors, Walls, Windows with Walls current, pressing W starts at Windows
            // and selects it; pressing W again wraps and selects Walls.
            for (int i = index; i < dataItems.Count; i++)
            {
              var item = dataItems[i];
              if (item.Name.ToUpper()[0] == c)
              {
                // The found item is also checked, which in single-category mode unchecks the rest
                // of its group; this handler never unchecks an item.
                item.IsSelected = true;
                dg.CurrentItem = dataItems[i];
                dg.SelectedItem = dg.CurrentItem;
                ok = true;
                break;
              }
            }
            // Nothing matched after the current row, so the whole list is scanned again from the
            // top.
            if (!ok)
            {
              for (int i = 0; i < dataItems.Count; i++)
              {
                var item = dataItems[i];
                if (item.Name.ToUpper()[0] == c)
                {
                  item.IsSelected = true;
                  dg.CurrentItem = dataItems[i];
                  dg.SelectedItem = dg.CurrentItem;
                  break;
                }
              }
            }

          }
        }
      }
      catch (Exception) { }
    }
    
    private void OkCommand_CanExecuteChanged(object sender, System.EventArgs e)
    {
      CanExecuteOkCommand(null);
    }

    private bool CanExecuteOkCommand(object obj)
    {
      // OK is enabled only while the base class reports no UI errors.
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
