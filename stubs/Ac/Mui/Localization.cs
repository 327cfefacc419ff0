// Replacement for the maker's Ac.Mui localization: each assembly's strings come from its embedded
// strings table (a resource named *.Strings.resources, e.g. from Strings.resx); a missing key gives the default.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Ac.Mui
{
    public static class Localization
    {
        private static readonly ConcurrentDictionary<Assembly, ResourceManager> Tables = new ConcurrentDictionary<Assembly, ResourceManager>();

        /// <summary>
        /// The string the assembly's own table holds for the key, else the default value.
        /// </summary>
        public static string GetString(Assembly assembly, string key, string defaultValue)
        {
            return Find(assembly, key) ?? defaultValue;
        }

        /// <summary>
        /// The string for the key from the calling assembly's table, else from the tables of the
        /// other loaded assemblies (the add-in's strings); else the default value, or the key itself
        /// when no default is given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetString(string key, string defaultValue = null)
        {
            var caller = Assembly.GetCallingAssembly();
            return Find(caller, key)
                ?? AppDomain.CurrentDomain.GetAssemblies().Where(a => a != caller).Select(a => Find(a, key)).FirstOrDefault(s => s != null)
                ?? defaultValue ?? key;
        }

        /// <summary>
        /// Sets the text of each control under the container whose Tag names a key of the calling
        /// assembly's table.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetControlsText(Control container)
        {
            SetControlsText(container, Assembly.GetCallingAssembly());
        }

        private static void SetControlsText(Control control, Assembly assembly)
        {
            if (control.Tag is string key && Find(assembly, key) is string text)
                control.Text = text;
            foreach (Control child in control.Controls)
                SetControlsText(child, assembly);
        }

        private static string Find(Assembly assembly, string key)
        {
            if (assembly == null || key == null)
                return null;
            var table = Tables.GetOrAdd(assembly, a =>
            {
                var name = a.IsDynamic ? null : a.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith(".Strings.resources"));
                return name == null ? null : new ResourceManager(name.Substring(0, name.Length - ".resources".Length), a);
            });
            return table?.GetString(key);
        }
    }
}
