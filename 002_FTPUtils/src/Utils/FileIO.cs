using System;
using System.IO;

namespace FTPUtils.Utils
{
    internal static class FileIO 
    {
        /// <summary>
        /// This function loads a file into a byte[] for handing off.
        /// </summary>
        /// <param name="filePath">path to file</param>
        /// <returns>file as byte[]</returns>
        public static byte[] LoadFile(string filePath)
        {
            try
            {
                // Checked up front so a missing file gets its own message, which the catch below
                // then prefixes.
                if (!File.Exists(filePath)) { throw new Exception("File " + filePath + " not found."); }

                FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                byte[] file = new byte[fs.Length];
                // A single Read may return fewer bytes than asked for, in which case this throws
                // rather than returning a partial file.
                int read_bytes = fs.Read(file, 0, file.Length);
                if (read_bytes != file.Length) { throw new Exception("Could not read file completely."); }
                fs.Close();

                return file;
            }
            catch (Exception e)
            {
                // Only the message is kept; the original exception type and stack are lost.
                throw new Exception("Failed to load file. " + e.Message);
            }
        }

        /// <summary>
        /// This function saves a byte[] to file
        /// </summary>
        /// <param name="file">byte[] file contents</param>
        /// <param name="filePath">path to save file to</param>
        public static void SaveFile(byte[] file, string filePath)
        {
            try
            {
                // FileMode.Create overwrites any existing file.
                using (var fs = new FileStream(filePath, FileMode.Create))
                {
                    fs.Write(file, 0, file.Length);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Failed to save file. " + e.Message);
            }
        }
    }
}
