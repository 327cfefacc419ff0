// Stand-in for the host's API (Autodesk.Revit.UI): the running host and its active document.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Events;

namespace Autodesk.Revit.UI
{
    public class UIApplication
    {
        public UIApplication(ApplicationServices.Application application)
        {
            Application = application;
            Running = this;
        }

        /// <summary>Stand-in only: the application last started, on which external events run.</summary>
        internal static UIApplication Running { get; private set; }

        public ApplicationServices.Application Application { get; }
        public UIDocument ActiveUIDocument { get; set; }

        /// <summary>Opens the document file and makes it the active one.</summary>
        public UIDocument OpenAndActivateDocument(string fileName) => ActiveUIDocument = new UIDocument(Application.OpenDocumentFile(fileName));

        internal readonly Dictionary<DockablePaneId, DockablePane> Panes = new Dictionary<DockablePaneId, DockablePane>();

        public DockablePane GetDockablePane(DockablePaneId id) =>
            Panes.TryGetValue(id, out var pane) ? pane : throw new InvalidOperationException("No dockable pane is registered with this id.");

        /// <summary>Raised before the host shows a dialog; the stand-in shows none.</summary>
        public event EventHandler<DialogBoxShowingEventArgs> DialogBoxShowing;
    }

    public class UIDocument
    {
        public UIDocument(Document document) { Document = document; }

        public Document Document { get; }
        public Autodesk.Revit.UI.Selection.Selection Selection { get; } = new Autodesk.Revit.UI.Selection.Selection();

        /// <summary>Stand-in only: the type the last placement request asked the user to place.</summary>
        public ElementType PlacementRequest { get; private set; }

        public void PostRequestForElementTypePlacement(ElementType elementType) => PlacementRequest = elementType;
    }
}

namespace Autodesk.Revit.UI.Events
{
    public class DialogBoxShowingEventArgs : EventArgs
    {
        public int OverrideResult(int resultCode) => resultCode;
    }
}
