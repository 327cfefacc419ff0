using System.IO;

namespace DalsaNo.SmartBrowser.Common
{
    public static class SBGlobalConstants
    {
        /// <summary>
        /// Where a template is copied for the session; the add-in deletes it at shutdown.
        /// </summary>
        public static readonly string fullPathTemplateToCopy = Path.Combine(Path.GetTempPath(), "DalsaNo.SmartBrowser", "Template.rte");
    }
}
