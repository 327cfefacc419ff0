namespace DalsaNo.Revit.SmartBrowser.XMLDataClases
{
    /// <summary>
    /// What a family purge removes (FamilyCleaner). With DeleteUnusedItems on, only items that
    /// nothing uses go.
    /// </summary>
    public class PurgeSettingsXML
    {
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
