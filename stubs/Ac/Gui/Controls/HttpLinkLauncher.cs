// Replacement for the maker's Ac.Gui.Controls: hands a link to the system's browser. There is no
// browser here, so it writes the link to the console instead of starting one.
using System;

namespace Ac.Gui.Controls
{
    public static class HttpLinkLauncher
    {
        public static void OpenLink(string url)
        {
            Console.WriteLine("[open link] " + url);
        }
    }
}
