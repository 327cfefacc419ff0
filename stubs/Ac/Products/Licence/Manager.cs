// Replacement for the maker's licence manager. There is no licence server here, so every check
// is refused.
namespace Ac.Products.Licence
{
    public static class Manager
    {
        public static bool CheckLicence(Package package, InstalledPackageBase installedPackage, string componentId) => false;
    }
}
