using System;
using System.Windows;

namespace DalsaNo.Wpf.Controls
{
    /// <summary>
    /// The controls library's shared resources (Themes/WpfControlsResources.xaml), loaded once on
    /// first use; ResourceProviderExtension reads them by key.
    /// </summary>
    public static class WpfControlsResources
    {
        private static readonly Lazy<ResourceDictionary> Resources = new Lazy<ResourceDictionary>(() => new ResourceDictionary
        {
            Source = new Uri("pack://application:,,,/DalsaNo.Wpf.Controls;component/Themes/WpfControlsResources.xaml")
        });

        /// <summary>
        /// Null for a key the dictionary does not hold.
        /// </summary>
        public static object GetResource(string resourceKey)
        {
            return Resources.Value[resourceKey];
        }
    }
}
