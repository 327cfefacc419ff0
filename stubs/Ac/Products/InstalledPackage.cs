// Replacement for the maker's Ac.Products: where a package is installed. A package counts as
// installed for an add-in when its settings file stands in the add-in's folder.
using System.IO;

namespace Ac.Products
{
    public class InstalledPackageBase
    {
        public string InstallFolder { get; set; }
    }

    public static class InstalledPackageAnalizer
    {
        public static InstalledPackageBase GetInstalledPackage(Package package, string addinLocation)
        {
            string folder = Path.GetDirectoryName(addinLocation);
            if (package == null || folder == null || !File.Exists(Path.Combine(folder, Package.FileName)))
                return null;
            return new InstalledPackageBase { InstallFolder = folder };
        }
    }
}
