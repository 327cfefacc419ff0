using System;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Ac.Products;

namespace DalsaNo.Revit.Extentions.AppVerCheckUtils
{
    public static class VersionCheck
    {
        /// <summary>
        /// Asks the address that the package's settings name (UpdateCheckUrl) for the newest build of
        /// the application, as XML: &lt;versions&gt;&lt;application name=".." package=".." version="major.minor.build"
        /// url=".."/&gt;&lt;/versions&gt;. True, with the download address in updateUrl, when that build is
        /// newer than the current one; false when the settings name no address.
        /// </summary>
        public static bool IsUpdateRequiredForCurrentBuild(string appShortName, ref string updateUrl, string packageId,
            string versionMinor, string versionMajor, string versionBuild)
        {
            string address = Package.Load()?.Parameters.GetValue("UpdateCheckUrl");
            if (string.IsNullOrWhiteSpace(address))
                return false;
            string answer;
            using (var client = new WebClient())
                answer = client.DownloadString(address);
            XElement application = XDocument.Parse(answer).Root.Elements("application")
                .FirstOrDefault(a => (string)a.Attribute("name") == appShortName && (string)a.Attribute("package") == packageId);
            if (application == null || new Version((string)application.Attribute("version")) <= new Version(versionMajor + "." + versionMinor + "." + versionBuild))
                return false;
            updateUrl = (string)application.Attribute("url");
            return true;
        }
    }
}
