// Stand-in for the host's API (Autodesk.Revit.DB): system types and views kept in project and
// template files.
namespace Autodesk.Revit.DB
{
    public class WallType : ElementType { }

    public class FloorType : ElementType { }

    public class RoofType : ElementType { }

    public class CeilingType : ElementType { }

    public class View : Element { }

    public class ViewDrafting : View { }
}

namespace Autodesk.Revit.DB.Architecture
{
    public class StairsType : ElementType { }

    public class RailingType : ElementType { }
}
