using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace DalsaNo.Common.UI
{
    /// <summary>The host's main window, as the owner of the add-in's Windows Forms windows.</summary>
    public class RevitOwnerWindowHandler : IWin32Window
    {
        public IntPtr Handle { get; } = Process.GetCurrentProcess().MainWindowHandle;
    }
}
