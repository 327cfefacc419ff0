using System.Collections.Generic;
using System.Xml.Serialization;

namespace DalsaNo.SmartBrowser.Models.FamilyLibrary
{
    /// <summary>
    /// One entry of a library: a loadable family file (.rfa), or a system type or drafting view
    /// read from a project or template file (.rvt/.rte), then SystemFamily is set and FilePath
    /// names that file.
    /// </summary>
    public class oFamily
    {
        public string FamilyName { get; set; }
        public string Category { get; set; }
        public string Path { get; set; }
        public string FilePath { get; set; }
        public string PNGPath { get; set; }
        public string DWFXPath { get; set; }
        public bool SystemFamily { get; set; }
        /// <summary>Last write time of the source file, in the sortable format.</summary>
        public string DateModified { get; set; }

        [XmlElement("Type")]
        public List<oType> Types { get; set; } = new List<oType>();

        [XmlIgnore]
        public string DisplayName => FamilyName;
    }
}
