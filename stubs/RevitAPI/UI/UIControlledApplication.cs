// Stand-in for the host's API (Autodesk.Revit.UI): the application an add-in gets at start. It
// records the ribbon tabs and panels and the dockable panes added, so a host example can list them;
// the panes are those of the running application (UIApplication) that commands later get.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI.Events;

namespace Autodesk.Revit.UI
{
    public class UIControlledApplication
    {
        public const string AddInsTab = "Add-Ins";
        private readonly List<string> _tabs = new List<string>();
        private readonly List<RibbonPanel> _panels = new List<RibbonPanel>();

        public UIControlledApplication(UIApplication application) { Application = application; }

        /// <summary>Stand-in only: the running application whose documents commands work on.</summary>
        public UIApplication Application { get; }

        /// <summary>Stand-in only: every panel added, on any tab.</summary>
        public IList<RibbonPanel> RibbonPanels => _panels.ToList();

        /// <summary>Stand-in only: the panes registered.</summary>
        public IList<DockablePane> DockablePanes => Application.Panes.Values.ToList();

        public event EventHandler<DockableFrameVisibilityChangedEventArgs> DockableFrameVisibilityChanged;
        public event EventHandler<DockableFrameFocusChangedEventArgs> DockableFrameFocusChanged;

        public void CreateRibbonTab(string tabName)
        {
            if (_tabs.Contains(tabName))
                throw new ArgumentException("A tab named '" + tabName + "' already exists.");
            _tabs.Add(tabName);
        }

        public RibbonPanel CreateRibbonPanel(string panelName) => CreateRibbonPanel(AddInsTab, panelName);

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (tabName != AddInsTab && !_tabs.Contains(tabName))
                throw new ArgumentException("There is no tab named '" + tabName + "'.");
            if (_panels.Any(p => p.TabName == tabName && p.Name == panelName))
                throw new ArgumentException("The tab '" + tabName + "' already has a panel named '" + panelName + "'.");
            var panel = new RibbonPanel(tabName, panelName);
            _panels.Add(panel);
            return panel;
        }

        /// <summary>Asks the provider for the pane's content and registers the pane under its id.</summary>
        public void RegisterDockablePane(DockablePaneId id, string title, IDockablePaneProvider provider)
        {
            if (Application.Panes.ContainsKey(id))
                throw new ArgumentException("A pane with this id is already registered.");
            var data = new DockablePaneProviderData();
            provider.SetupDockablePane(data);
            var pane = new DockablePane(id, title, data.VisibleByDefault);
            pane.VisibilityChanged += p => DockableFrameVisibilityChanged?.Invoke(this, new DockableFrameVisibilityChangedEventArgs(p.Id, p.IsShown()));
            Application.Panes[id] = pane;
        }
    }
}
