/*
 * Loads the general UI styles XAML from the DalsaNo.Wpf.Styles assembly once, into a process-wide
 * dictionary. WpfStylesResources exposes that dictionary and single lookups from it.
 * WpfStylesHack.Load only creates and discards an instance of its type.
 */
using System;
using System.Windows;

namespace DalsaNo.Wpf.Styles
{
    public class WpfStylesHack
    {
        public static void Load()
        {
            // The new instance is not kept. The class has no fields and no declared constructor.
            new WpfStylesHack();
        }
    }

    /// <summary>
    /// With a private constructor, this type is used only through its static members.
    /// </summary>
    public class WpfStylesResources : ResourceDictionary
    {
        private static readonly object Lock = new object();
        private static volatile ResourceDictionary _resources;

        public static ResourceDictionary Resources
        {
            get
            {
                Init();

                return _resources;
            }
        }

        private WpfStylesResources()
        {
        }

        private static void Init()
        {
            // Double-checked locking, so the pack URI is loaded once even when several threads
            // call Init together; the dictionary is published only once it holds the styles.
            if (_resources == null)
                lock (Lock)
                    if (_resources == null)
                    {
                        // The XAML is merged into an empty outer dictionary, so Resources sees its
                        // entries through MergedDictionaries.
                        var resources = new ResourceDictionary();
                        var dic = new ResourceDictionary
                        {
                            Source =
                                new Uri(
                                    "pack://application:,,,/DalsaNo.Wpf.Styles;component/Themes/GeneralUIResourcesDictionary.xaml")
                        };
                        resources.MergedDictionaries.Add(dic);
                        _resources = resources;
                    }
        }

        /// <summary>
        /// Null or empty keys throw. Any other key goes to the shared dictionary after Init has
        /// ensured it exists.
        /// </summary>
        public static object GetResource(string resourceKey)
        {
            if (string.IsNullOrEmpty(resourceKey))
                throw new ArgumentNullException(nameof(resourceKey));

            Init();
            
            return _resources[resourceKey];
        }
    }
}
