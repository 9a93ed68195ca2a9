using System;
using System.IO;

namespace TigerLoaderCoreUtils
{
    /// <summary>
    /// Reads the info file that "TigerSwLoader.exe -info file" writes: Key=Value lines, among them
    /// Version and Commands.
    /// </summary>
    public static class InfoManager
    {
        /// <summary>
        /// ParseInfo checks that the loader wrote its info: a Version line with a valid version
        /// and the list of commands it knows
        /// </summary>
        public static void ParseInfo(string infoFilePath)
        {
            if (!File.Exists(infoFilePath) || new FileInfo(infoFilePath).Length == 0)
                throw new Exception("TigerSwLoader.exe wrote no info to " + infoFilePath + ".");

            string version = null, commands = null;

            foreach (string line in File.ReadAllLines(infoFilePath))
            {
                int separator = line.IndexOf('=');
                if (separator < 0) continue;
                string key = line.Substring(0, separator).Trim();
                if (key == "Version") version = line.Substring(separator + 1).Trim();
                else if (key == "Commands") commands = line.Substring(separator + 1).Trim();
            }

            Version parsed;
            if (version == null || !Version.TryParse(version, out parsed) || string.IsNullOrEmpty(commands))
                throw new Exception("TigerSwLoader.exe info in " + infoFilePath + " has no valid Version and Commands lines.");
        }
    }
}
