using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitApp = Autodesk.Revit.ApplicationServices.Application;

namespace DalsaNo.Tests
{
    /// <summary>
    /// What the library and add-in tests share: a temporary folder with family files in it, the
    /// running host application, and the names of a document's elements of a class.
    /// </summary>
    public abstract class FileTestsBase : IDisposable
    {
        protected readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dalsano-" + Guid.NewGuid().ToString("N"))).FullName;
        protected readonly UIApplication _uiApp = new UIApplication(new RevitApp());

        public virtual void Dispose() => Directory.Delete(_dir, true);

        protected string TempPath(string name) => Path.Combine(_dir, name);

        protected static Document FamilyDoc(string title, params string[] types)
        {
            var doc = new Document(title, true);
            doc.OwnerFamily.FamilyCategory = doc.AddCategory("Generic Models", -2000151);
            foreach (var t in types)
                doc.FamilyManager.NewType(t);
            return doc;
        }

        /// <summary>A family file of the types in the folder; its path.</summary>
        protected string FamilyFile(string name, params string[] types)
        {
            FamilyDoc(name, types).SaveAs(TempPath(name + ".rfa"));
            return TempPath(name + ".rfa");
        }

        protected static string[] Names(Document doc, Type type) =>
            new FilteredElementCollector(doc).OfClass(type).Select(e => e.Name).OrderBy(n => n).ToArray();

        /// <summary>Runs the action while a timer on this thread records and closes the modal windows it shows; their titles.</summary>
        protected static List<string> CloseModalWindows(Action action)
        {
            var shown = new List<string>();
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        shown.Add(form.Text);
                        form.Close();
                    }
                };
                timer.Start();
                action();
            }
            return shown;
        }
    }
}
