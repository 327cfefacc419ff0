using System;

namespace DalsaNo.CommonControls.HelperClasses
{
    /// <summary>
    /// Names the localization key of a member's caption and its English fallback.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class LocalizedAttribute : Attribute
    {
        public LocalizedAttribute(string key, string defaultValue)
        {
            Key = key;
            DefaultValue = defaultValue;
        }

        public string Key { get; }

        public string DefaultValue { get; }
    }
}
