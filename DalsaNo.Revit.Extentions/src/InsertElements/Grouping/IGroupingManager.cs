using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;

namespace DalsaNo.Revit.Extentions.InsertElements.Grouping
{
    public interface IGroupingManager
    {
        /// <summary>
        /// The signature matches RvtGroup.GetGroupElementsVG.
        /// </summary>
        List<FamilyInstance> GetGroupElementsVG(Space space, string groupID);
    }
}
