/*
 * Holds the application name and several placeholder texts in angle brackets, which by their names
 * are defaults for Revit description, mark and comment fields.
 */
namespace DalsaNo.BimTreeCore.Constants
{
  public class Strings
  {
    public const string APP_NAME = "DalsaNo.BimTreeCore";
    public const string REVIT_DEFAULT_DESCRIPTION = "<Описание не было задано>";
    public const string REVIT_DEFAULT_MARK = "<Не задана>";
    public const string REVIT_DEFAULT_ALL_MODEL_INSTANCE_COMMENTS = "<Единицы измерения: мм>";
    public const string REVIT_DEFAULT_GENERIC_MODEL_TYPE_COMMENTS = "<Опишите содержимое семейства>";
    public const string REVIT_DEFAULT_SYMBOL_TYPE_COMMENTS = "<Поставщик: ирония>";
  }
}
