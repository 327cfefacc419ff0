/*
 * Loads the product description and its installed-package record once, then uses both with the
 * component id to check the licence.
 */
using System;
using System.Reflection;
using Ac.Products;
using Ac.Products.Licence;

namespace DalsaNo.Revit.SmartBrowser
{
    class CurrentPackage
    {
        public static Package Package;

        public static InstalledPackageBase InstalledPackage;

        /// <summary>
        /// A throw here fails the first use of the class, and every later access then raises a
        /// type-initialization exception.
        /// </summary>
        static CurrentPackage()
        {
            Package = Package.Load();
            if (Package == null)
                throw new Exception("Failed to load product information for software '" + CurrentComponentId.Id + "')");

            // The installed package is matched by this assembly's own file location.
            InstalledPackage = InstalledPackageAnalizer.GetInstalledPackage(Package, Assembly.GetExecutingAssembly().Location);
            if (InstalledPackage == null)
                throw new Exception("Failed to load installed product information for software '" + CurrentComponentId.Id + "')");
        }

        public static bool CheckLicence()
        {
            return Manager.CheckLicence(Package, InstalledPackage, CurrentComponentId.Id);
        }
    }
}
