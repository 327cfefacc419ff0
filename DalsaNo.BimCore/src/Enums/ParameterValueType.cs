/*
 * Kinds of value a parameter holds, starting with NotDefined.
 */
namespace DalsaNo.BimCore.Enums
{
  public enum ParameterValueType
  {
    NotDefined,
    Enumeration,
    String,
    Double,
    Boolean
  }
}
