// Replacement for the maker's Ac.Revit.Menu: a component's ribbon panel and its commands, created
// on the host's ribbon.
using System.Drawing;
using Autodesk.Revit.UI;

namespace Ac.Revit.Menu
{
    /// <summary>The ribbon panel of a component; CreatedPanel is set once MenuCreator has made it.</summary>
    public class Panel
    {
        public Panel(string id, string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName { get; }
        public RibbonPanel CreatedPanel { get; internal set; }
    }

    /// <summary>A command button: the host runs ClassName of the assembly at AssemblyPath.</summary>
    public class Command
    {
        public Command(string name, string text, string assemblyPath, string className, Bitmap largeImage = null)
        {
            Name = name;
            Text = text;
            AssemblyPath = assemblyPath;
            ClassName = className;
            LargeImage = largeImage;
        }

        public string Name { get; }
        public string Text { get; }
        public string AssemblyPath { get; }
        public string ClassName { get; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
        public Bitmap LargeImage { get; set; }
        public Bitmap ToolTipImage { get; set; }
        /// <summary>The button made from this command, once it is on a panel.</summary>
        public PushButton CreatedButton { get; internal set; }
    }

    public static class MenuCreator
    {
        /// <summary>Creates the panel on the host's Add-Ins tab.</summary>
        public static void Create(UIControlledApplication application, Panel panel)
        {
            panel.CreatedPanel = application.CreateRibbonPanel(panel.DisplayName);
        }

        /// <summary>
        /// Creates the panel on the component's tab, else on the package's tab, else on the Add-Ins tab;
        /// the tab is created when the ribbon lacks it.
        /// </summary>
        public static void Create(UIControlledApplication application, Panel panel, string packageTabName, string componentTabName)
        {
            string tabName = !string.IsNullOrWhiteSpace(componentTabName) ? componentTabName : packageTabName;
            if (string.IsNullOrWhiteSpace(tabName))
            {
                Create(application, panel);
                return;
            }
            try
            {
                application.CreateRibbonTab(tabName);
            }
            catch (System.ArgumentException)
            {
                // The tab is already there, made by another component of the package.
            }
            panel.CreatedPanel = application.CreateRibbonPanel(tabName, panel.DisplayName);
        }
    }
}
