using Autodesk.Revit.DB;

namespace DalsaNo.ElementUtils
{
    public static class ParameterUtilsAc
    {
        /// <summary>
        /// The id of the group the parameter definition is shown in.
        /// </summary>
        public static ForgeTypeId GetParameterGroupForgeId(Definition definition) => definition.GetGroupTypeId();
    }
}
