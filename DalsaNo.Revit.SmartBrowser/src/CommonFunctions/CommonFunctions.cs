using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DalsaNo.Revit.SmartBrowser.CommonFunctions
{
    public static class CommonFunctions
    {
        /// <summary>The files matching the pattern in the folders and their subfolders; missing folders are skipped.</summary>
        public static List<string> CollectFilesByPattern(IEnumerable<string> folders, string pattern) =>
            (folders ?? Enumerable.Empty<string>()).Where(Directory.Exists)
                .SelectMany(f => Directory.GetFiles(f, pattern, SearchOption.AllDirectories)).Distinct().ToList();
    }
}
