namespace DalsaNo.Revit.SmartBrowser.Applications
{
    /// <summary>
    /// Start-up switches the family loading reads.
    /// </summary>
    public static class StartUp
    {
        /// <summary>When set, each family type loaded is written to the log of loaded families.</summary>
        public static bool OnFamilyLoadWriteToLog;
    }
}
