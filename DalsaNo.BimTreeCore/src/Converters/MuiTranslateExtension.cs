/*
 * Provides a localized string as a XAML markup value: when the markup is evaluated, ProvideValue
 * looks up Key through Localization.GetString and appends Postfix. If DefaultValue is set, it is
 * passed to the lookup as well. The properties can be set by name or through the two-argument
 * constructor.
 */
using Ac.Mui;
using System;
using System.Windows.Markup;

namespace DalsaNo.BimTreeCore.Converters
{
    public class MuiTranslateExtension : MarkupExtension
    {
        private string _key;
        private string _defaultValue;
        [ConstructorArgument("defaultValue")]
        public string DefaultValue { get => _defaultValue; set => _defaultValue = value; }
        /// <summary>
        /// Starts empty, so ProvideValue appends nothing unless Postfix is set. For example, a
        /// postfix of ":" turns the looked-up text into a label ending in a colon.
        /// </summary>
        private string _postfix = "";

        public MuiTranslateExtension()
        {
        }

        public MuiTranslateExtension(string key, string defaultValue)
        {
            _key = key;
            _defaultValue = defaultValue;
        }


        [ConstructorArgument("key")]
        public string Key { get => _key; set => _key = value; }

        [ConstructorArgument("postfix")]
        public string Postfix { get => _postfix; set => _postfix = value; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (_defaultValue != null)
            {
                return Localization.GetString(_key, _defaultValue) + _postfix;
            }
            return Localization.GetString(_key) + _postfix;
        }
    }
}
