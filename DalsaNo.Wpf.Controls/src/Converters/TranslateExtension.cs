/*
 * Markup extension that builds a localized string at XAML load time. It looks up Key through
 * Localization.GetString, appends Postfix and optionally upper-cases the result.
 */
using Ac.Mui;
using System;
using System.Windows.Markup;

namespace DalsaNo.Wpf.Controls.Converters {
    public class TranslateExtension : MarkupExtension {
        private string _key;        
        /// <summary>
        /// Starts empty so that nothing is appended when Postfix is not set.
        /// </summary>
        private string _postfix = "";

        public TranslateExtension() {
        }

        public TranslateExtension(string key, string defaultValue) {
            _key = key;
            DefaultValue = defaultValue;
        }

        [ConstructorArgument("key")]
        public string Key {
            get { return _key; }
            set { _key = value; }
        }

        [ConstructorArgument("defaultValue")]
        public string DefaultValue { get; set; }

        [ConstructorArgument("postfix")]
        public string Postfix {
            get { return _postfix; }
            set { _postfix = value; }
        }

        public bool ToUpper { get; set; }


        public override object ProvideValue(IServiceProvider serviceProvider) {
            // When DefaultValue is null, the one-argument GetString overload is used; otherwise
            // DefaultValue is passed along with the key.
            var result = DefaultValue != null ? Localization.GetString(_key, DefaultValue) + _postfix : Localization.GetString(_key) + _postfix;
            if (ToUpper) {
                // The parameterless ToUpper uses the current culture. For example, a lookup result
                // of "Open" with Postfix ":" becomes "OPEN:".
                result = result.ToUpper();
            }

            return result;
        }
    }
}
