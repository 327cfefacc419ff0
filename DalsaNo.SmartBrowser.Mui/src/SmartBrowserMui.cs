/*
 * Forwards localization calls to Ac.Mui's Localization, with string lookups scoped to this
 * assembly.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Reflection;
using Ac.Mui;

namespace DalsaNo.SmartBrowser.Mui;

public static class SmartBrowserMui
{
    /// <summary>
    /// NoInlining keeps GetExecutingAssembly returning this assembly; if inlined into a caller, it
    /// could return the caller's assembly instead.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetString(string mlCode, string defaultValue = "")
        => Localization.GetString(Assembly.GetExecutingAssembly(), mlCode, defaultValue);

    public static void SetControlsText(Control container) => Localization.SetControlsText(container);

}

public class SmartBrowserMuiHack
{
    public SmartBrowserMuiHack()
    {
    }
}
