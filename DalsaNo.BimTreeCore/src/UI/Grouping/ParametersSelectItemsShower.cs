/*
 * Shows a modal window for picking parameters. The constructor wraps both lists into display
 * models, builds the selection view model and binds it to the window. Show then returns the chosen
 * parameters, or null.
 */
using System.Collections.Generic;
using System.Linq;
using DalsaNo.BimCore.Models.Parameters;
using DalsaNo.BimTreeCore.Models.SimpleItemsSelect;
using DalsaNo.BimTreeCore.UI.ParametersSelection;
using DalsaNo.CommonControls.UI.ItemsSelection;
using DalsaNo.Wpf.Extensions.Base;

namespace DalsaNo.BimTreeCore.UI.Grouping
{
  public class ParametersSelectItemsShower
  {
    private SelectParametersMainView _window;
    public ParametersSelectItemsShower(List<IParamInfo> availableItems, List<IParamInfo> selected)
    {

      // A null list becomes an empty one, and each entry uses Uid as its key and NameSource as its
      // display text.
      var availableParams = (availableItems?.Select(x =>
                              new DalsaNo.Common.Model.DisplayModel<IParamInfo>(key: x.Uid, display: x.NameSource, value: x))
                            ?? [])
        .ToList();
      
      var selectedParams = (selected?.Select(x =>
                              new DalsaNo.Common.Model.DisplayModel<IParamInfo>(key: x.Uid, display: x.NameSource,value: x)) ??
                            [])
        .ToList();


      SelectItemsMainViewModel<IParamInfo> model =  
          new SelectItemsMainViewModel<IParamInfo>(new ListViewItemSelectionViewModel<IParamInfo>(availableParams,selectedParams));


      _window = new SelectParametersMainView();
       _window.DataContext = model;
       // Routes the view model's Close event to the window's CloseView.
       model.Close += _window.CloseView;
      
      
    }

    public List<IParamInfo> Show()
    {
      if (_window.ShowDialog() is true)
      {
        return (_window?.DataContext as SelectItemsMainViewModel<IParamInfo>)?.AvailableItemsVM?.SelectedItems?.Select(x=>x.Value)?.ToList();
      }
      // Any dialog result other than true, such as a cancelled dialog, yields null instead of an
      // empty list.
      return null;
    }
    
    
  }
}
