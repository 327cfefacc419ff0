using System.Linq;
using Ac.Products;

namespace DalsaNo.Revit.SmartBrowser
{
    /// <summary>The id of this add-in's component in its package (Package.xml).</summary>
    public static class CurrentComponentId
    {
        public const string Id = "DalsaNo.SmartBrowser";
    }

    /// <summary>This add-in's component of the current package.</summary>
    public static class CurrentComponent
    {
        public static Component Component => CurrentPackage.Package.Components.FirstOrDefault(c => c.Definition.Id == CurrentComponentId.Id);
    }
}
