// Stand-in for the host's API (Autodesk.Revit.DB): the enumerations that back enumerable built-in
// parameters; their members are not called.
namespace Autodesk.Revit.DB
{
    public enum WallFunction { }
    public enum ViewDiscipline { }
    public enum StickSymbolLocation { }
    public enum WallLocationLine { }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum YZJustificationOption { }
    public enum YJustification { }
    public enum ZJustification { }
    public enum StructuralInstanceUsage { }
    public enum StructuralWallUsage { }
    public enum RebarStyle { }
}

namespace Autodesk.Revit.DB.Fabrication
{
    public enum FabricationPartJustification { }
}

namespace Autodesk.Revit.DB.Architecture
{
    public enum StairsNumberSystemReferenceOption { }
}
