/*
 * Markup extension that resolves a resource by string key through WpfControlsResources.GetResource
 * when the XAML is loaded. The key comes from the constructor or the ResourceKey property.
 */
using System;
using System.Windows.Markup;

namespace DalsaNo.Wpf.Controls.Converters {
    public class ResourceProviderExtension : MarkupExtension {

        public string ResourceKey { get; set; }

        public ResourceProviderExtension() {
        }

        public ResourceProviderExtension( string resourceKey ) {
            ResourceKey = resourceKey;
        }

        public override object ProvideValue( IServiceProvider serviceProvider ) {
            // A null or empty key fails at load time with ArgumentNullException instead of
            // returning nothing.
            if (string.IsNullOrEmpty( ResourceKey )) {
                throw new ArgumentNullException( "ResourceKey" );
            }

            return WpfControlsResources.GetResource( ResourceKey );
        }
    }
}
