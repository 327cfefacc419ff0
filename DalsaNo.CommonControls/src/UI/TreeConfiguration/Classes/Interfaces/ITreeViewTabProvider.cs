/*
 * Describes a tab with a tag, display name, visibility, two image strings, arbitrary data and a
 * notification-circle flag. Changes are raised through INotifyPropertyChanged.
 */
using System.ComponentModel;

namespace DalsaNo.CommonControls.UI.TreeConfiguration.Classes.Interfaces
{
    public interface ITreeViewTabProvider : INotifyPropertyChanged
    {
        string TAG { get; set; }
        string DisplayName { get; set; }
        bool IsVisible { get; set; }
        string TabInnerImage { get; set; }
        string TabOutterImage { get; set; }
        object Data { get; set; }
        bool ShowNotificationCircle { get; set; }
    }
}
