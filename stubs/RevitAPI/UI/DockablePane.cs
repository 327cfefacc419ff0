// Stand-in for the host's API (Autodesk.Revit.UI): dockable panes. The host asks a pane's provider
// for its content when the pane registers, and raises the application's events when a pane is shown
// or hidden.
using System;
using System.Windows;

namespace Autodesk.Revit.UI
{
    public class DockablePaneId : IEquatable<DockablePaneId>
    {
        public DockablePaneId(Guid value) { Guid = value; }

        public Guid Guid { get; }

        public bool Equals(DockablePaneId other) => other is not null && other.Guid == Guid;
        public override bool Equals(object obj) => Equals(obj as DockablePaneId);
        public override int GetHashCode() => Guid.GetHashCode();
        public static bool operator ==(DockablePaneId a, DockablePaneId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(DockablePaneId a, DockablePaneId b) => !(a == b);
    }

    public interface IDockablePaneProvider
    {
        void SetupDockablePane(DockablePaneProviderData data);
    }

    /// <summary>The pane's content is kept in a field of type object, so this type also loads where WPF is missing (Mono).</summary>
    public class DockablePaneProviderData
    {
        private object _frameworkElement;

        public FrameworkElement FrameworkElement { get => (FrameworkElement)_frameworkElement; set => _frameworkElement = value; }
        public bool VisibleByDefault { get; set; } = true;
        public DockablePaneState InitialState { get; set; } = new DockablePaneState();
    }

    public enum DockPosition { Top, Left, Right, Bottom, Floating, Tabbed }

    /// <summary>Where a pane first shows; the stand-in only keeps the dock position.</summary>
    public class DockablePaneState
    {
        public DockPosition DockPosition { get; set; } = DockPosition.Tabbed;

        public void SetFloatingRectangle(Autodesk.Revit.DB.Rectangle rectangle) { }
    }

    public class DockablePane
    {
        private readonly string _title;
        private bool _shown;

        internal DockablePane(DockablePaneId id, string title, bool shown)
        {
            Id = id;
            _title = title;
            _shown = shown;
        }

        public DockablePaneId Id { get; }

        internal event Action<DockablePane> VisibilityChanged;

        public string GetTitle() => _title;

        public bool IsShown() => _shown;

        public void Show() => SetShown(true);

        public void Hide() => SetShown(false);

        private void SetShown(bool shown)
        {
            if (_shown == shown)
                return;
            _shown = shown;
            VisibilityChanged?.Invoke(this);
        }
    }
}

namespace Autodesk.Revit.UI.Events
{
    public class DockableFrameVisibilityChangedEventArgs : EventArgs
    {
        public DockableFrameVisibilityChangedEventArgs(DockablePaneId paneId, bool shown)
        {
            PaneId = paneId;
            DockableFrameShown = shown;
        }

        public DockablePaneId PaneId { get; }
        public bool DockableFrameShown { get; }
    }

    public class DockableFrameFocusChangedEventArgs : EventArgs
    {
        public DockableFrameFocusChangedEventArgs(DockablePaneId paneId)
        {
            PaneId = paneId;
        }

        public DockablePaneId PaneId { get; }
    }
}
