/*
 * Lists three passport value rules: Skip, UseFirst and UseAttributeParm.
 */
namespace DalsaNo.BimTreeCore.Enums
{
  public enum PassportValueRule
  {
    Skip,
    UseFirst,
    UseAttributeParm,
  }
}
