/*
 * Marks whether the UI is idle (None) or Busy.
 */
namespace DalsaNo.CommonControls.UI
{
    public enum UiState
    {
        None,
        Busy
    }
}
