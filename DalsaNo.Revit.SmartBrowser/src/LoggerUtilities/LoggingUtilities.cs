using System;
using System.IO;

namespace DalsaNo.Revit.SmartBrowser.LoggerUtilities
{
    /// <summary>Appends to the add-in's log files in the user's local application data folder.</summary>
    public static class LoggingUtilities
    {
        public static string LogFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DalsaNo", "SmartBrowser");

        public static void WriteToLogFile(string message) => Append("SmartBrowser.log", DateTime.Now.ToString("s") + " " + message + Environment.NewLine);

        /// <summary>Records a loaded family; the caller ends the entry with a new line.</summary>
        public static void WriteEntryOfLoadedFamily(string entry) => Append("LoadedFamilies.log", entry);

        private static void Append(string fileName, string text)
        {
            try
            {
                Directory.CreateDirectory(LogFolder);
                File.AppendAllText(Path.Combine(LogFolder, fileName), text);
            }
            catch
            {
            }
        }
    }
}
