// Stand-in for the host's API (Autodesk.Revit.DB): 3D views and their DWFx export. The stand-in
// renders nothing: Export writes a placeholder file, not a DWFx drawing, under the name asked for.
using System.Collections.Generic;
using System.IO;

namespace Autodesk.Revit.DB
{
    public class View3D : View { }

    public class ViewSet
    {
        internal readonly List<View> Views = new List<View>();

        public bool Insert(View item)
        {
            Views.Add(item);
            return true;
        }
    }

    public class DWFXExportOptions { }

    public partial class Document
    {
        /// <summary>Writes name.dwfx in the folder: a placeholder naming the views, as the stand-in renders nothing.</summary>
        public bool Export(string folder, string name, ViewSet views, DWFXExportOptions options)
        {
            Directory.CreateDirectory(folder);
            var lines = new List<string> { "Placeholder of the host stand-in: no DWFx drawing is rendered.", "Document: " + Title };
            views.Views.ForEach(v => lines.Add("View: " + v.Name));
            File.WriteAllLines(Path.Combine(folder, name + ".dwfx"), lines);
            return true;
        }
    }
}
