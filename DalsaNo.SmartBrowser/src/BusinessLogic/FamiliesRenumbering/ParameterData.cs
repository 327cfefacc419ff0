using System.Xml.Serialization;
using DalsaNo.Common.ValueProviders.Interfaces;
using DalsaNo.SmartBrowser.Models.FamilyLibrary;

namespace DalsaNo.SmartBrowser.BusinessLogic.FamiliesRenumbering
{
    /// <summary>
    /// A parameter of the library's family types that marks are grouped, numbered, sorted or made by.
    /// Two are equal when their GUIDs are; the value accessor is not stored with a configuration.
    /// </summary>
    public class ParameterData
    {
        public string ParameterGUID { get; set; }
        public string NameSource { get; set; }

        [XmlIgnore]
        public IValueGeterAndSetter<oType, ParameterData, object> ValueGetterSetter { get; set; }

        public override bool Equals(object obj) => obj is ParameterData other && other.ParameterGUID == ParameterGUID;

        public override int GetHashCode() => ParameterGUID?.GetHashCode() ?? 0;
    }
}
