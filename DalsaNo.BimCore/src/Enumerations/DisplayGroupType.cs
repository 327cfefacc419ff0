/*
 * Says whether a parameter is shown as a grouping or a column.
 */
namespace DalsaNo.BimCore.Enumerations
{
  public enum DisplayGroupType
  {
    Grouping,
    Column,
  }
}
