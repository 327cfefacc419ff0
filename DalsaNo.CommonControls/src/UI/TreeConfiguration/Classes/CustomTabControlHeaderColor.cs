/*
 * Tab header states are numbered from 1, so the enum's default value 0 matches no member.
 */
namespace DalsaNo.CommonControls.UI.TreeConfiguration.Classes
{
    public enum CustomTabControlHeaderColor
    {
        Standart = 1,
        Empty = 2,
        Ready = 3,
        Set = 4,
        NewItem = 5
    }
}
