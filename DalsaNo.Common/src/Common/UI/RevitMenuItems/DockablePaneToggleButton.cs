using System.Drawing;
using Autodesk.Revit.UI;
using DalsaNo.ElementCommonInformation.Property;

namespace DalsaNo.Common.UI.RevitMenuItems
{
    public enum ToggleStatus
    {
        Shown,
        Hidden,
        /// <summary>Hidden, and floating when shown.</summary>
        HiddenFloatable
    }

    /// <summary>
    /// A ribbon button that shows or hides a dockable pane, and whose image and text tell whether
    /// the pane is shown.
    /// </summary>
    public class DockablePaneToggleButton
    {
        private readonly DockablePaneId _paneId;
        private readonly RibbonButton _button;
        private readonly Bitmap _shownImage;
        private readonly string _shownText;
        private readonly Bitmap _hiddenImage;
        private readonly string _hiddenText;

        public DockablePaneToggleButton(DockablePaneId paneId, RibbonButton button, Bitmap shownImage, string shownText,
            Bitmap hiddenImage, string hiddenText, ToggleStatus status)
        {
            _paneId = paneId;
            _button = button;
            _shownImage = shownImage;
            _shownText = shownText;
            _hiddenImage = hiddenImage;
            _hiddenText = hiddenText;
            SetStatus(status);
        }

        public ToggleStatus Status { get; private set; }

        /// <summary>Follows the pane: the button changes whenever the host shows or hides it.</summary>
        public void RegisterEvents(UIControlledApplication application)
        {
            application.DockableFrameVisibilityChanged += (sender, e) =>
            {
                if (e.PaneId == _paneId)
                    SetStatus(e.DockableFrameShown ? ToggleStatus.Shown : ToggleStatus.Hidden);
            };
        }

        /// <summary>Hides the pane when it is shown, else shows it.</summary>
        public void Toggle(UIApplication application)
        {
            DockablePane pane = application.GetDockablePane(_paneId);
            if (pane.IsShown())
                pane.Hide();
            else
                pane.Show();
        }

        private void SetStatus(ToggleStatus status)
        {
            Status = status;
            if (_button == null)
                return;
            bool shown = status == ToggleStatus.Shown;
            _button.ItemText = shown ? _shownText : _hiddenText;
            try
            {
                SetImage(shown ? _shownImage : _hiddenImage);
            }
            catch
            {
                // The button keeps its image when the new one cannot be made.
            }
        }

        private void SetImage(Bitmap bitmap) => _button.LargeImage = bitmap.ToImageSource();
    }
}
