using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DalsaNo.SmartBrowser.Models.FamilyLibrary
{
    /// <summary>The content of a library's XML file.</summary>
    [XmlRoot("Library")]
    public class FamiliesXmlLibrary
    {
        public XmlInformation XmlInformation { get; set; }

        /// <summary>
        /// Each family is written as a repeated Family element directly under Library, with no
        /// wrapping list element.
        /// </summary>
        [XmlElement("Family")]
        public List<oFamily> Family { get; set; } = new List<oFamily>();
    }

    public class XmlInformation
    {
        public DateTime DateCreated { get; set; }
    }
}
