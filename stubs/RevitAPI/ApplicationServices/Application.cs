// Stand-in for the host's API (Autodesk.Revit.ApplicationServices): the host application opens
// document files of the stand-in's XML format.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        public Document OpenDocumentFile(string fileName) => Document.Load(fileName);
    }
}
