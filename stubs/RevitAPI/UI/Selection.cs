// Stand-in for the host's API (Autodesk.Revit.UI.Selection): the elements the user has selected.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Selection
{
    public class Selection
    {
        private List<ElementId> _ids = new List<ElementId>();

        public ICollection<ElementId> GetElementIds() => _ids.ToList();

        public void SetElementIds(ICollection<ElementId> elementIds) => _ids = elementIds.ToList();
    }
}
