using System;
using System.IO;
using System.Linq;

namespace DalsaNo.Utilities
{
    public static class InputOutputUtilities
    {
        public static bool FileExists(string path) => !string.IsNullOrEmpty(path) && File.Exists(path);

        /// <summary>True only when the file exists under exactly this name, letter case included.</summary>
        public static bool FileExistsCaseSensitive(this string path)
        {
            if (!FileExists(path))
                return false;
            string directory = Path.GetDirectoryName(Path.GetFullPath(path));
            string name = Path.GetFileName(path);
            return Directory.GetFiles(directory).Any(f => Path.GetFileName(f) == name);
        }

        /// <summary>Deletes the file if it is there; a failure is ignored.</summary>
        public static void DeleteFile(string path)
        {
            try
            {
                if (FileExists(path))
                    File.Delete(path);
            }
            catch
            {
            }
        }

        /// <summary>The path of the named file in the folder or its subfolders; the path it would have in the folder when there is none.</summary>
        public static string GetFilePath(string fileName, string folder)
        {
            string found = Directory.Exists(folder) ? Directory.GetFiles(folder, fileName, SearchOption.AllDirectories).FirstOrDefault() : null;
            return found ?? Path.Combine(folder, fileName);
        }

        public static DateTime GetLastWriteTime(string path) => File.GetLastWriteTime(path);

        /// <summary>Whether a file can be written in the folder (tried with a temporary file).</summary>
        public static bool CheckWritePermissionsInFolder(this string folder)
        {
            try
            {
                string probe = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".tmp");
                File.WriteAllText(probe, "");
                File.Delete(probe);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
