using System.Windows.Controls;
using DalsaNo.BimTreeCore.ViewModels.ModelPropertiesViewModels;

namespace DalsaNo.BimTreeCore.UI.Model
{
    /// <summary>The grid of the representer window; it hands itself to its model, which manages the columns.</summary>
    public partial class ModelPropertiesView : UserControl
    {
        public ModelPropertiesView()
        {
            InitializeComponent();
            PropertiesDataGrid.DataContextChanged += (s, e) =>
            {
                if (e.NewValue is ModelPropertiesViewModel model)
                    model.ParentView = this;
            };
        }
    }
}
