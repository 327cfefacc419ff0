using System.IO;

namespace DalsaNo.CommonControls.Services
{
    /// <summary>
    /// Chooses the folder where a tool's settings are read and written: the personal path it was
    /// given, created when missing.
    /// </summary>
    public class ConfigurePathsController
    {
        private string _personalPath;

        public static ConfigurePathsController Create() => new ConfigurePathsController();

        public ConfigurePathsController SetInitialPersonalPath(string path)
        {
            _personalPath = path;
            return this;
        }

        public string GetActiveLocation()
        {
            Directory.CreateDirectory(_personalPath);
            return _personalPath;
        }
    }
}
