using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;

namespace DalsaNo.Revit.Extentions.InsertElements.VirtualGrid.Grouping
{
    /// <summary>
    /// Groups of a virtual grid: the family instances placed in one space that carry the group's id.
    /// </summary>
    public static class RvtGroup
    {
        public const string GroupIdParameterName = "GroupID";

        public static List<FamilyInstance> GetGroupElementsVG(Space space, string groupID)
        {
            return new FilteredElementCollector(space.Document)
                .OfClass(typeof(FamilyInstance))
                .Cast<FamilyInstance>()
                .Where(fi => fi.SpaceId == space.Id && fi.LookupParameter(GroupIdParameterName)?.AsString() == groupID)
                .ToList();
        }
    }
}
