using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using DalsaNo.CommonControls.UI.Progress;
using DalsaNo.SmartBrowser.Models.FamilyLibrary;
using DalsaNo.Utilities;
using DalsaNo.Utilities.WebUtils;

namespace DalsaNo.Revit.SmartBrowser
{
    /// <summary>
    /// Reads library entries from family files (.rfa) and system types from project and template
    /// files (.rvt/.rte), writes their previews, and removes the host's backup copies.
    /// </summary>
    public class FamilyUtility
    {
        private static readonly Type[] SystemTypes = { typeof(WallType), typeof(FloorType), typeof(RoofType), typeof(CeilingType), typeof(StairsType), typeof(RailingType), typeof(ViewDrafting) };

        private readonly UIApplication _uiApp;
        private Bitmap _thumbCreator;

        public FamilyUtility(UIApplication uiApp)
        {
            _uiApp = uiApp;
        }

        public int Count { get; set; }
        public string RootFolder { get; set; }
        public string RootPath { get; set; }
        /// <summary>Where previews are written; beside the read file when empty.</summary>
        public string PngDwfxLocation { get; set; }
        public IProgressDialogService ProgressService { get; set; }

        /// <summary>
        /// Reads the entry's family file again when it changed since the entry was read (or, for an
        /// entry never read, since the library was created), and writes its preview, and its 3D
        /// DWFx when asked, when one is needed. The file of an entry behind a web address is found
        /// in RootPath by the address's last part. True when the entry was updated.
        /// </summary>
        public bool UpdateFamily(ref oFamily family, DateTime libraryCreated, bool create3DDwf, bool updateThumbnail, bool updateAllThumbnails)
        {
            string path = family.Path.IsValidURL() ? InputOutputUtilities.GetFilePath(family.Path.LastPart(), RootPath) : family.Path;
            DateTime written = InputOutputUtilities.GetLastWriteTime(path);
            bool changed = DateTime.TryParse(family.DateModified, out DateTime known)
                ? written.ToString("yyyy-MM-dd H:mm") != known.ToString("yyyy-MM-dd H:mm")
                : written > libraryCreated;
            if (!changed && !updateThumbnail && !updateAllThumbnails)
                return false;

            Document document = _uiApp.Application.OpenDocumentFile(path);
            try
            {
                family = new oFamily
                {
                    FamilyName = Path.GetFileNameWithoutExtension(path),
                    Category = document.OwnerFamily?.FamilyCategory?.Name ?? family.Category,
                    Path = family.Path,
                    FilePath = family.FilePath,
                    DWFXPath = (create3DDwf ? Export3DDwfx(document, PngDwfxLocation, path) : null) ?? family.DWFXPath,
                    DateModified = written.ToString("s"),
                    Types = document.FamilyManager.Types.Select(t => new oType { Name = t.Name }).ToList(),
                    PNGPath = WritePreview(PngDwfxLocation, path, Path.GetFileNameWithoutExtension(path)) ?? family.PNGPath
                };
                return true;
            }
            finally
            {
                document.Close(false);
            }
        }

        /// <summary>
        /// One entry per system type and drafting view of a project or template file. A file that
        /// cannot be opened gives none and sets doNotRetry.
        /// </summary>
        public List<oFamily> ReadSystemFamilies(string file, string thumbsFolder, ref bool doNotRetry)
        {
            Document document;
            try
            {
                document = _uiApp.Application.OpenDocumentFile(file);
            }
            catch
            {
                doNotRetry = true;
                return new List<oFamily>();
            }
            string written = InputOutputUtilities.GetLastWriteTime(file).ToString("s");
            var result = new FilteredElementCollector(document).Where(e => SystemTypes.Any(t => t.IsInstanceOfType(e)))
                .Select(e => new oFamily
                {
                    FamilyName = e.Name,
                    Category = e is ViewDrafting ? "Views" : e.Category?.Name,
                    Path = file,
                    FilePath = file,
                    SystemFamily = true,
                    DateModified = written,
                    Types = new List<oType> { new oType { Name = e.Name } },
                    PNGPath = WritePreview(thumbsFolder, file, Path.GetFileNameWithoutExtension(file) + "_" + e.Name)
                }).ToList();
            document.Close(false);
            return result;
        }

        /// <summary>
        /// Exports the family's 3D view as DWFx into the folder (beside the family file when the
        /// folder is empty). Null when the family has no 3D view or the export fails.
        /// </summary>
        private static string Export3DDwfx(Document document, string folder, string sourceFile)
        {
            var view = new FilteredElementCollector(document).OfClass(typeof(View3D)).Cast<View3D>().FirstOrDefault();
            if (view == null)
                return null;
            if (string.IsNullOrEmpty(folder))
                folder = Path.GetDirectoryName(sourceFile);
            var views = new ViewSet();
            views.Insert(view);
            string name = Path.GetFileNameWithoutExtension(sourceFile);
            return document.Export(folder, name, views, new DWFXExportOptions()) ? Path.Combine(folder, name + ".dwfx") : null;
        }

        /// <summary>
        /// Writes the preview as a PNG in the folder (beside the source file when the folder is
        /// empty). Null when it cannot be written.
        /// </summary>
        private string WritePreview(string folder, string sourceFile, string name)
        {
            try
            {
                if (string.IsNullOrEmpty(folder))
                    folder = Path.GetDirectoryName(sourceFile);
                Directory.CreateDirectory(folder);
                string path = Path.Combine(folder, name + ".png");
                if (_thumbCreator == null)
                    _thumbCreator = new Bitmap(128, 128);
                _thumbCreator.Save(path, ImageFormat.Png);
                return path;
            }
            catch
            {
                return null;
            }
        }

        public void DisposeThumCreator()
        {
            _thumbCreator?.Dispose();
            _thumbCreator = null;
        }

        /// <summary>Deletes the host's backup copies of a file, e.g. Door.0001.rfa beside Door.rfa.</summary>
        public static void DeleteBackupFiles(string path)
        {
            string folder = Path.GetDirectoryName(path);
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return;
            var backup = new Regex("^" + Regex.Escape(Path.GetFileNameWithoutExtension(path)) + @"\.\d{4}" + Regex.Escape(Path.GetExtension(path)) + "$", RegexOptions.IgnoreCase);
            foreach (string file in Directory.GetFiles(folder).Where(f => backup.IsMatch(Path.GetFileName(f))))
                InputOutputUtilities.DeleteFile(file);
        }

        /// <summary>
        /// A family behind a web address is downloaded to a temporary file, whose path replaces the
        /// local path; a local family is used where it is.
        /// </summary>
        public static void DownloadFamilyFiles(string remoteRfaPath, ref string localRfaPath, ref string localRftPath)
        {
            if (!remoteRfaPath.IsValidURL())
                return;
            localRfaPath = Path.Combine(Path.GetTempPath(), remoteRfaPath.LastPart());
            using (var client = new WebClient())
                client.DownloadFile(remoteRfaPath, localRfaPath);
        }
    }
}
