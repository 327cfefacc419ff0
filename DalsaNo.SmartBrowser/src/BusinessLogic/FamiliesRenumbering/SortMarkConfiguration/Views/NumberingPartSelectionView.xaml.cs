/*
 * WPF user control code-behind; its constructor builds the layout declared in XAML.
 */
using System.Windows.Controls;

namespace DalsaNo.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration.Views
{
 

    public partial class NumberingPartSelectionView : UserControl
	{
        public NumberingPartSelectionView()
		{
			// Named XAML elements stay null until this call creates them.
			InitializeComponent();
		}
	}
}
