/*
 * Code-behind for a user control. PreloadHack.Load runs before InitializeComponent loads the
 * markup.
 */
using System.Windows.Controls;
using DalsaNo.BimTreeCore.UI.ParametersSelection;
using DalsaNo.Wpf.Hack;

namespace DalsaNo.BimTreeCore.UI.Grouping
{
  public partial class SimpleSelectItemsView : UserControl
  {
    public SimpleSelectItemsView()
    {
      PreloadHack.Load();
      InitializeComponent();
    }
  }
}
