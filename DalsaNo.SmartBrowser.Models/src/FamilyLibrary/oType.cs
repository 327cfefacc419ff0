namespace DalsaNo.SmartBrowser.Models.FamilyLibrary
{
    /// <summary>A type of a library family.</summary>
    public class oType
    {
        public string Name { get; set; }
    }
}
