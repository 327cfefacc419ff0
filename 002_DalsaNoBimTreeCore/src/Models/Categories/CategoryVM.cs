using System.Windows.Media;
using DalsaNo.BimCore.Events;
using DalsaNo.ElementCommonInformation.Property;
using Autodesk.Revit.DB;
using Prism.Events;

namespace DalsaNo.BimTreeCore.Models.Categories
{
  public class CategoryVM : ElementPropertyVM
  {
    private Category _category;
    private bool _isChecked;
    
    public IEventAggregator EventAggregator { get; set; }
	public Category Cat
    {
      get => _category;
      set
      {
        _category = value;
        OnPropertyChanged(nameof(Cat));
      }
    }

    /// <summary>
    /// Casts the category id directly, so only built-in categories, which have negative ids, give a
    /// meaningful value.
    /// </summary>
    public BuiltInCategory BiC => (BuiltInCategory) Cat.Id.IntegerValue;

    /// <summary>
    /// Publishes on every set, even when the value is unchanged, so listeners are also told about
    /// repeated or clearing writes.
    /// </summary>
    public bool IsSelected
    {
      get => _isChecked;
      set
      {
        _isChecked = value;
        EventAggregator?.GetEvent<SelectionChangedEvent<bool>>().Publish(value);
        // The id event is what the single-choice handler uses to clear the other items.
        EventAggregator?.GetEvent<SelectionChangedEvent<ElementId>>().Publish(Cat.Id);
        OnPropertyChanged(nameof(IsSelected));
      }
    }

    public ImageSource CategoryIcon => Cat.GetIcon().ToImageSource();
    public string Name => Cat.Name;
  }
}
