// The host's part of running the add-in, over the host stand-in (stubs/RevitAPI): read the add-in
// manifest, create the application class, start it, list what it registered, run a command on a
// document, stop it. Usage: HostExample <command class (full name)> <document file>
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitApp = Autodesk.Revit.ApplicationServices.Application;

namespace HostExample
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("Usage: HostExample <command class (full name)> <document file>");
                return 2;
            }
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            XElement addIn = XDocument.Load(Directory.GetFiles(folder, "*.addin").Single()).Root.Element("AddIn");
            Assembly assembly = Assembly.LoadFrom(Path.Combine(folder, (string)addIn.Element("Assembly")));
            Console.WriteLine("Add-in: " + (string)addIn.Element("Name") + " (" + (string)addIn.Element("FullClassName") + ")");

            var uiApp = new UIApplication(new RevitApp());
            var controlled = new UIControlledApplication(uiApp);
            var application = (IExternalApplication)assembly.CreateInstance((string)addIn.Element("FullClassName"));
            Console.WriteLine("OnStartup: " + application.OnStartup(controlled));

            foreach (RibbonPanel panel in controlled.RibbonPanels)
                foreach (RibbonItem item in panel.GetItems())
                    Console.WriteLine("Ribbon: " + panel.TabName + " / " + panel.Name + " / " + item.Name);
            foreach (DockablePane pane in controlled.DockablePanes)
                Console.WriteLine("Pane: " + pane.GetTitle());
            if (!controlled.RibbonPanels.Any() && !controlled.DockablePanes.Any())
                Console.WriteLine("Nothing registered: the ribbon is empty.");

            // The button's class, as the host runs it; a class of a button the ribbon lacks is taken from the add-in.
            PushButton button = controlled.RibbonPanels.SelectMany(p => p.GetItems()).OfType<PushButton>().FirstOrDefault(b => b.ClassName == args[0]);
            Type commandType = button != null ? Assembly.LoadFrom(button.AssemblyName).GetType(button.ClassName) : assembly.GetType(args[0]);
            if (commandType == null || !typeof(IExternalCommand).IsAssignableFrom(commandType))
            {
                Console.WriteLine("No command class " + args[0]);
                return 1;
            }
            uiApp.OpenAndActivateDocument(Path.GetFullPath(args[1]));
            string message = "";
            Result result = ((IExternalCommand)Activator.CreateInstance(commandType)).Execute(new ExternalCommandData(uiApp), ref message, new ElementSet());
            Console.WriteLine("Command " + commandType.Name + ": " + result + (string.IsNullOrEmpty(message) ? "" : " (" + message + ")"));

            Console.WriteLine("OnShutdown: " + application.OnShutdown(controlled));
            return 0;
        }
    }
}
