/*
 * Keeps a per-thread WPF resource dictionary that is filled lazily with the common theme values
 * and then the values of the chosen theme type. Each enum key is stored under its name.
 * ThemeResourceExtension and GetResource look values up by that same name, and
 * ThemeResourceDictionary merges the dictionary into XAML.
 */
using System;
using System.Windows;

namespace DalsaNo.Wpf.Styles
{
    /// <summary>
    /// Merging triggers the lazy build of the current thread's dictionary on first construction.
    /// </summary>
    public class ThemeResourceDictionary : ResourceDictionary
    {
        public ThemeResourceDictionary()
        {
            MergedDictionaries.Add(Theme.ResourceDictionary);
        }
    }

    public class ThemeResourceExtension : DynamicResourceExtension
    {
        public ThemeResourceKey ResourceKey
        {
            get
            {
                // The key is stored as the enum's name, matching how LoadThemeType names
                // resources. If the name does not parse, the result is the default
                // ThemeResourceKey.
                Enum.TryParse(base.ResourceKey.ToString(), out ThemeResourceKey key);
                return key;
            }
            set => base.ResourceKey = value.ToString();
        }
    }

    public class Theme
    {
        /// <summary>
        /// ThreadStatic gives each thread its own dictionary, built and themed separately.
        /// </summary>
        [ThreadStatic]
        static ResourceDictionary _resourceDictionary;

        /// <summary>
        /// The field is assigned before LoadThemeType runs, so SetResource's reentrant access to
        /// this getter finds it and does not recurse. The first access always loads Light and
        /// resets ThemeType to Light.
        /// </summary>
        public static ResourceDictionary ResourceDictionary
        {
            get
            {
                if (_resourceDictionary != null)
                    return _resourceDictionary;

                _resourceDictionary = new ResourceDictionary();

                LoadThemeType(ThemeType.Light);

                return _resourceDictionary;
            }
        }

        public static ThemeType ThemeType { get; set; } = ThemeType.Light;

        internal static AvailableThemeResources AvailableResources { get; set; } = new AvailableThemeResources();

        public static void LoadThemeType(ThemeType type)
        {
            ThemeType = type;

            // Common values are set first, so a theme entry with the same name overwrites the
            // common one.
            foreach (var themeResourceValue in AvailableResources.CommonResources.ThemeResourceValues)
                SetResource(themeResourceValue.Key.ToString(), themeResourceValue.Value);

            foreach (var themeResourceValue in AvailableResources.ThemesResources[type].ThemeResourceValues)
                SetResource(themeResourceValue.Key.ToString(), themeResourceValue.Value);
        }

        public static object GetResource(ThemeResourceKey resourceKey)
        {
            // Returns null for an absent key instead of relying on the indexer.
            if (!ResourceDictionary.Contains(resourceKey.ToString()))
                return null;

            return ResourceDictionary[resourceKey.ToString()];
        }

        public static void SetResource(object key, object resource)
        {
            ResourceDictionary[key] = resource;
        }
    }
}
