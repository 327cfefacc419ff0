using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using DalsaNo.BimCore.Models.Parameters;
using DalsaNo.BimTreeCore.ViewModels.ModelPropertiesViewModels;
using DalsaNo.Common.Excecutors.Interfaces;
using DalsaNo.ElementExtentions;

namespace DalsaNo.BimTreeCore.Converters
{
    /// <summary>
    /// Binds a grid cell to one parameter (Param) of its row: Convert reads the row element's value
    /// (raw for drop-downs and check boxes, else in display form) and keeps it in the row's
    /// ParameterValues for sorting. An edit is written back through the executor (the host's API
    /// context) to the row last read, which is the row whose cell is being edited; a drop-down
    /// writes through ComboboxSelectionChanged, where its row is known.
    /// </summary>
    public class ParamInfoConverter : IValueConverter
    {
        private readonly DocumentContainer _docH;
        private readonly IExecutor<Action> _taskExecutor;
        private BimElementDisplayModel _row;

        public ParamInfoConverter(DocumentContainer docH, IExecutor<Action> taskExecutor)
        {
            _docH = docH;
            _taskExecutor = taskExecutor;
        }

        public IParamInfo Param { get; set; }
        public bool IsEnumConverter { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is BimElementDisplayModel row))
                return null;
            _row = row;
            var isBool = targetType == typeof(bool?) || targetType == typeof(bool);
            var v = Param[row.Value, IsEnumConverter || isBool, false];
            row.ParameterValues[Param.Uid] = v;
            return isBool ? System.Convert.ToInt32(v ?? 0) != 0 : v;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!IsEnumConverter && _row != null)
                Write(_row, value is bool b ? (b ? 1 : 0) : value, value is bool);
            return Binding.DoNothing;
        }

        public void ComboboxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox && comboBox.DataContext is BimElementDisplayModel row && e.AddedItems.Count == 1)
            {
                var value = System.Convert.ToInt32(e.AddedItems[0]);
                if (!Equals(Param[row.Value, true], value))
                    Write(row, value, true);
            }
        }

        private void Write(BimElementDisplayModel row, object value, bool apiValue)
        {
            _taskExecutor.Execute(() =>
            {
                using (var transaction = new Autodesk.Revit.DB.Transaction(row.Value.Doc, "Set parameter"))
                {
                    transaction.Start();
                    Param[row.Value, apiValue, false] = value;
                    transaction.Commit();
                }
                row.ParameterValues[Param.Uid] = Param[row.Value, apiValue, false];
                row.RaiseValueChanged();
            });
        }
    }
}
