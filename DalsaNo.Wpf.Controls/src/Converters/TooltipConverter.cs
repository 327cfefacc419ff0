/*
 * Pass-through converter that can be written directly as a XAML markup extension. ProvideValue
 * returns the instance itself, and Convert returns the bound value unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace DalsaNo.Wpf.Controls.Converters {
    public class TooltipConverter : MarkupExtension, IValueConverter {
        public TooltipConverter() {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            // Converting back throws NotImplementedException, so the converter is one-way only.
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
