/*
 * XAML markup extension that returns the string Localization.GetString gives for Key, with Prefix
 * placed before it and Postfix after it. Values come either from the properties or from the
 * two-argument constructor, before the XAML parser calls ProvideValue.
 */
using Ac.Mui;
using System;
using System.Windows.Markup;

namespace DalsaNo.CommonControls.UI.Converters
{
    public class MuiTranslateExtension : MarkupExtension
    {
        /// <summary>
        /// Both affixes start empty, so an unset one adds nothing to the result.
        /// </summary>
        private string _postfix = "";

        private string _prefix = "";

        [ConstructorArgument("postfix")]
        public string Postfix
        {
            get { return _postfix; }
            set { _postfix = value; }
        }

        [ConstructorArgument("prefix")]
        public string Prefix
        {
            get { return _prefix; }
            set { _prefix = value; }
        }

        private string _key;

        [ConstructorArgument("defaultValue")]
        public string DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        /// <summary>
        /// Empty Constructor not to be used!
        /// </summary>
        public MuiTranslateExtension()
        {
        }

        public MuiTranslateExtension(string key, string defaultValue)
        {
            _key = key;
            _defaultValue = defaultValue;
        }

        [ConstructorArgument("key")]
        public string Key
        {
            get { return this._key; }
            set { this._key = value; }
        }

        private string _defaultValue;

        /// <summary>
        /// A null DefaultValue selects the key-only lookup; otherwise the default goes to the
        /// two-argument overload. For example, Prefix "(" and Postfix ":" give "(" + translation +
        /// ":".
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (_defaultValue == null)
            {
                return _prefix + Localization.GetString(_key) + _postfix;
            }

            return _prefix + Localization.GetString(_key, _defaultValue) + _postfix;
        }
    }
}
