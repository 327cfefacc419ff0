/*
 * Wraps one IBimElement as a row for the properties grid, keeping a dictionary of parameter values
 * per row and a way to signal that a value changed.
 */
using DalsaNo.BimCore.Models.BimElement;
using DalsaNo.Common.Model;
using System.Collections.Generic;

namespace DalsaNo.BimTreeCore.ViewModels.ModelPropertiesViewModels {
  public class BimElementDisplayModel : DisplayModel<IBimElement> {
    public Dictionary<string,object> ParameterValues { 
      set { SetProperty(ref _parameterValues, value); } 
      get { return _parameterValues; } 
    }
    /// <summary>
    /// Starts empty, so ParameterValues is not null until a caller sets it to null; changing
    /// entries inside it raises no notification.
    /// </summary>
    private Dictionary<string,object> _parameterValues = new Dictionary<string,object>();
    public BimElementDisplayModel(string id, string name, IBimElement value) : base(id, name, value) { }
    /// <summary>Tells listeners (the grid's view model) that a cell wrote a new value.</summary>
    public void RaiseValueChanged() => OnPropertyChanged("ValueChanged");
  }
}
