// Stand-in for the host's API (Autodesk.Revit.DB): enumerations, only the members the project calls.
namespace Autodesk.Revit.DB
{
    public enum StorageType { None, Integer, Double, String, ElementId }

    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Lines = -2000051,
        OST_Materials = -2000700,
        OST_RvtLinks = -2001352,
        OST_CurveBasedDeviceCenterLine = -2008183,
        OST_Walls = -2000011,
        OST_Doors = -2000023,
        OST_Dimensions = -2000260,
        OST_AnalyticalNodes = -2001270,
    }

    public enum BuiltInParameter
    {
        INVALID = -1,
        ALL_MODEL_INSTANCE_COMMENTS = -1010106,
        ALL_MODEL_MARK = -1001203,
        FAMILY_ELEM_SUBCATEGORY = -1002115,
        FILL_PATTERN_ID_PARAM = -1006109,
        FILL_PATTERN_SOURCE_ID_PARAM = -1006110,
        LEVEL_DEF_LINE_PATTERN = -1007116,
        MATERIAL_ID_PARAM = -1001111,
        SYMBOL_FAMILY_AND_TYPE_NAMES_PARAM = -1002052,
        SYMBOL_NAME_PARAM = -1002002,
    }
}
