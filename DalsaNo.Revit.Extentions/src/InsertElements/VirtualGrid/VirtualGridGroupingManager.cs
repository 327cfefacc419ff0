/*
 * Implements IGroupingManager for virtual grids by passing each group lookup straight to RvtGroup.
 */
using DalsaNo.Revit.Extentions.InsertElements.VirtualGrid.Grouping;
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using DalsaNo.Revit.Extentions.InsertElements.Grouping;

namespace DalsaNo.Revit.Extentions.InsertElements.VirtualGrid
{
    public class VirtualGridGroupingManager : IGroupingManager
    {
        /// <summary>
        /// Returns RvtGroup's result unchanged, without checking the space or group ID first.
        /// </summary>
        public List<FamilyInstance> GetGroupElementsVG(Space space, string groupID)
        {
            return RvtGroup.GetGroupElementsVG(space, groupID);
        }
    }
}
