/*
 * Holds fixed string identifiers; most values repeat their constant's name, but NO_GEOMETRY is
 * shortened to "NO_GEOM", so compare against the value rather than the name.
 */
namespace DalsaNo.BimTreeCore.Constants
{
  /// <summary>
  /// The constants are compile-time values, so code in other assemblies that reads them keeps the
  /// old value until it is rebuilt.
  /// </summary>
  public class Messages
  {
    public const string NO_GEOMETRY = "NO_GEOM";
    public const string NO_PRINT_BBOX = "NO_PRINT_BBOX";
    public const string NO_ICON = "NO_ICON";
    public const string OTHER = "OTHER";
    public const string OK = "OK";
    public const string CONTINUE = "CONTINUE";
    public const string CONTINUE_WO_PRINT = "CONTINUE_WO_PRINT";
    public const string SKETCHED_PRINT = "SKETCHED_PRINT";
    public const string PRINT_SKETCH = "PRINT_SKETCH";
    public const string SKETCHED_ICON_ONLY = "SKETCHED_ICON_ONLY";
    public const string ICON_ONLY = "ICON_ONLY";
    public const string TO_LIBRARY = "TO_LIBRARY";
    public const string DONT_ASK = "DONT_ASK";
    public const string ASK_AGAIN = "ASK_AGAIN";
  }
}
