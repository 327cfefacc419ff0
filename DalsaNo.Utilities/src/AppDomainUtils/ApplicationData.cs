using System;
using System.IO;

namespace DalsaNo.Utilities.AppDomainUtils
{
    public static class ApplicationData
    {
        /// <summary>
        /// The folder "DalsaNo/&lt;component name&gt;/&lt;folder&gt;" in the user's application data,
        /// created when asked.
        /// </summary>
        public static string GetFolderInApplicationDataAndToolFolder(string folder, bool create)
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DalsaNo",
                ConfigAppDomain.GetComponentName(), folder);
            if (create)
                Directory.CreateDirectory(path);
            return path;
        }
    }
}
