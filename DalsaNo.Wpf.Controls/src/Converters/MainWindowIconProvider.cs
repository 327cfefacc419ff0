/*
 * Chooses an application icon from the product brand string returned by
 * ConfigAppDomain.GetProductBrand(), which is parsed case-insensitively into ProductBrand. In XAML
 * the class acts as a markup extension that hands out one shared converter instance, and its
 * Convert returns one of the .ico images loaded in the constructor. If the bound value is a
 * Window, Convert also sets that window's Icon. The static GetIcon builds a PNG image on every
 * call and converts it to a System.Drawing.Icon through ImageUtils.ToIcon16. Both paths fall back
 * to the default image when the brand cannot be parsed or maps to no specific case.
 */
using DalsaNo.Utilities.AppDomainUtils;
using System;
using System.Drawing;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;

using MarkupExtension = System.Windows.Markup.MarkupExtension;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;

namespace DalsaNo.Wpf.Controls.Converters {

    /// <summary>
    /// Enum.TryParse also accepts numeric strings, so "2" selects DraftingAndDocumentation. An
    /// undefined number such as "7" parses successfully but falls to the default case.
    /// </summary>
    public enum ProductBrand {
        None = 0,
        ModelingAndDesign = 1,
        DraftingAndDocumentation = 2,
        DesignDataAndExchange = 3,
        Platforms = 4
    }

    public class MainWindowIconProvider : MarkupExtension, IValueConverter {
        /// <summary>
        /// Created on the first ProvideValue call and returned by every later call, so all XAML
        /// uses share one converter.
        /// </summary>
        private static MainWindowIconProvider _converter;
        private BitmapImage _default;
        private BitmapImage _modelingAndDesign;
        private BitmapImage _draftingAndDocumentation;
        private BitmapImage _designDataAndExchange;
        private BitmapImage _platforms;

        /// <summary>
        /// Every instance loads all five images from pack URIs in this assembly. Platforms points
        /// at the same file as the default image.
        /// </summary>
        public MainWindowIconProvider() {
            _default = new BitmapImage(new Uri(@"pack://application:,,,/DalsaNo.Wpf.Controls;component/Resources/default_icon16.ico", UriKind.RelativeOrAbsolute));
            _modelingAndDesign = new BitmapImage(new Uri(@"pack://application:,,,/DalsaNo.Wpf.Controls;component/Resources/3d_modeling_icon16.ico", UriKind.RelativeOrAbsolute));
            _draftingAndDocumentation = new BitmapImage(new Uri(@"pack://application:,,,/DalsaNo.Wpf.Controls;component/Resources/2d_drafting_icon16.ico", UriKind.RelativeOrAbsolute));
            _designDataAndExchange = new BitmapImage(new Uri(@"pack://application:,,,/DalsaNo.Wpf.Controls;component/Resources/data_managament_icon16.ico", UriKind.RelativeOrAbsolute));
            _platforms = new BitmapImage(new Uri(@"pack://application:,,,/DalsaNo.Wpf.Controls;component/Resources/default_icon16.ico", UriKind.RelativeOrAbsolute));
        }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return _converter ?? (_converter = new MainWindowIconProvider());
        }

        /// <summary>
        /// All parameters are optional, so code can call Convert() with no arguments. The brand is
        /// read again on each call rather than cached.
        /// </summary>
        public object Convert(object value = null, Type targetType = null, object parameter = null, CultureInfo culture = null) {
            try {
                BitmapImage icon = _default;
                // For example, "modelinganddesign" parses to ModelingAndDesign and selects
                // _modelingAndDesign. "None" parses but hits the default case, and an unparseable
                // string leaves _default in place.
                if (Enum.TryParse<ProductBrand>(ConfigAppDomain.GetProductBrand(), true, out var product)) {
                    switch (product) {
                        case ProductBrand.ModelingAndDesign:
                            icon = _modelingAndDesign;
                            break;
                        case ProductBrand.DraftingAndDocumentation:
                            icon = _draftingAndDocumentation;
                            break;
                        case ProductBrand.DesignDataAndExchange:
                            icon = _designDataAndExchange;
                            break;
                        case ProductBrand.Platforms:
                            icon = _platforms;
                            break;
                        default:
                            icon = _default;
                            break;
                    }
                }

                // The bound window's icon is set as a side effect, in addition to returning the
                // image.
                if (value is Window) {
                    (value as Window).Icon = icon;
                }
                return icon;
            }
            catch (Exception) {
            }
            // This is reached only after an exception, and it returns the input value unchanged.
            return value;
        }

        /// <summary>
        /// The converter works one way only, so a TwoWay binding that writes back will throw.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }

        /// <summary>
        /// This path uses PNG resources rather than the .ico fields, and it creates new images on
        /// each call without using the shared converter.
        /// </summary>
        public static Icon GetIcon() {
            BitmapImage icon = new BitmapImage(new Uri(@"pack://application:,,,/DalsaNo.Wpf.Controls;component/Resources/Default_icon16.png", UriKind.RelativeOrAbsolute));
            try {
                if (Enum.TryParse<ProductBrand>(ConfigAppDomain.GetProductBrand(), true, out var product)) {
                    switch (product) {
                        case ProductBrand.ModelingAndDesign:
                            icon = new BitmapImage(new Uri(@"pack://application:,,,/DalsaNo.Wpf.Controls;component/Resources/3D_modeling_icon16.png", UriKind.RelativeOrAbsolute));
                            break;
                        case ProductBrand.DraftingAndDocumentation:
                            icon = new BitmapImage(new Uri(@"pack://application:,,,/DalsaNo.Wpf.Controls;component/Resources/2D_drafting_icon16.png", UriKind.RelativeOrAbsolute));
                            break;
                        case ProductBrand.DesignDataAndExchange:
                            icon = new BitmapImage(new Uri(@"pack://application:,,,/DalsaNo.Wpf.Controls;component/Resources/Data_managament_icon16.png", UriKind.RelativeOrAbsolute));
                            break;
                        case ProductBrand.Platforms:
                            icon = new BitmapImage(new Uri(@"pack://application:,,,/DalsaNo.Wpf.Controls;component/Resources/Default_icon16.png", UriKind.RelativeOrAbsolute));
                            break;
                        // Unknown or None brands keep the default PNG assigned before the try
                        // block.
                        default:
                            break;
                    }
                }
            }
            catch (Exception) {
            }

            // The conversion sits outside the try block, so any exception from ToIcon16 reaches
            // the caller.
            return Utilities.ImageUtils.ToIcon16(icon);
        }
    }
}
