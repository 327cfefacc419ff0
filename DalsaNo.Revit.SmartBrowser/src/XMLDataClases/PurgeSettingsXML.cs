using System.IO;
using System.Xml.Serialization;

namespace DalsaNo.Revit.SmartBrowser.XMLDataClases
{
    /// <summary>
    /// What a family purge removes (FamilyCleaner). With DeleteUnusedItems on, only items that
    /// nothing uses go.
    /// </summary>
    public class PurgeSettingsXML
    {
        public const string FileName = "PurgeSettings.xml";

        /// <summary>The settings in the folder's PurgeSettings.xml; the defaults when there is none.</summary>
        public static PurgeSettingsXML Load(string folder)
        {
            string path = Path.Combine(folder, FileName);
            if (!File.Exists(path))
                return new PurgeSettingsXML();
            using (var stream = File.OpenRead(path))
                return (PurgeSettingsXML)new XmlSerializer(typeof(PurgeSettingsXML)).Deserialize(stream);
        }

        public bool DeleteUnusedItems { get; set; } = true;
        public bool NestedFamilies { get; set; } = true;
        public bool AnnotationSymbols { get; set; } = true;
        public bool PurgeInsideNestedFamilies { get; set; } = true;
        public bool LinePatterns { get; set; } = true;
        public bool FillPatterns { get; set; } = true;
        public bool Materials { get; set; } = true;
        public bool SubCategories { get; set; } = true;
    }
}
