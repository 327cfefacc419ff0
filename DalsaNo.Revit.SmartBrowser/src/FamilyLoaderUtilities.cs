using Autodesk.Revit.DB;
using DalsaNo.Utilities;

namespace DalsaNo.Revit.SmartBrowser
{
    public static class FamilyLoaderUtilities
    {
        /// <summary>
        /// Loads the family file, from a web address through a temporary copy, and reloads a changed
        /// family over the project's one. False, with no family, when it is loaded already and unchanged.
        /// </summary>
        public static bool LoadOverwriteCloudFamily(Document document, string path, out Family family)
        {
            string localRfaPath = path;
            string localRftPath = string.Empty;
            FamilyUtility.DownloadFamilyFiles(path, ref localRfaPath, ref localRftPath);
            try
            {
                return document.LoadFamily(localRfaPath, new FamilyLoaderOptions.SBFamilyLoadOptionsOvewrite(), out family);
            }
            finally
            {
                if (localRfaPath != path)
                {
                    InputOutputUtilities.DeleteFile(localRfaPath);
                    InputOutputUtilities.DeleteFile(localRftPath);
                }
            }
        }
    }
}
