using System.Windows.Forms;

namespace DalsaNo.SmartBrowser.Common
{
    /// <summary>
    /// The window that previews a family's DWFx model. It is closed before the add-in builds its menu
    /// and at shutdown, since the host crashes when it stays open (PL-5587).
    /// </summary>
    public static class DwfxViewerUtils
    {
        /// <summary>The open preview window, if any.</summary>
        public static Form DWFViewerForm { get; set; }

        public static void DWFViewerFormShutDown()
        {
            if (DWFViewerForm != null && !DWFViewerForm.IsDisposed)
                DWFViewerForm.Close();
            DWFViewerForm = null;
        }
    }
}
