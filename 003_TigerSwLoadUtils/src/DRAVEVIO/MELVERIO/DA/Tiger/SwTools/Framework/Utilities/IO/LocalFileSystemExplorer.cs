using System.Collections.Generic;
using System.IO;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Interfaces;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.IO
{
    /// <summary>
    /// Module name: LocalFileSystemExplorer.cs
    /// 
    /// Description: Contains LocalFileSystemExplorer functions.
    /// </summary>
    public class LocalFileSystemExplorer : IFileSystemExplorer
    {
        /// <summary>
        /// Default constructor for Local File System Explorer object. 
        /// </summary>
        /// <remarks>
        /// Actually, generates a warning if not public. If constructor is public, no warning.
        /// </remarks>
        public LocalFileSystemExplorer()
        { }

        #region IFileSystemExplorer Members

        /// <summary>
        /// Method that gets the formatted path that needs to be sent to list directory command.
        /// </summary>
        /// <param name="path">Path of directory that should be listed</param>
        /// <returns>Formatted path</returns>
        /// <remarks>
        /// In case of this, local file system explorer module, no formatting needs to be done before 
        /// passing the path, that is why it is returned as it is.
        /// </remarks>
        public string GetFormattedPath(string path)
        {
            // Local paths go to System.IO unchanged, drive letter included.
            return path;
        }

        /// <summary>
        /// Method that lists the directories of a given location
        /// </summary>
        /// <param name="path">Path of directory in which there is a need to get the list of directories.
        /// Path given in form: c:/TextFolder, or complete drive c:/
        /// Note that path should not be terminated by (back)slash! In such case, the last part of the
        /// path is removed.</param>
        /// <returns>List of directories as array of strings</returns>
        public string[] GetDirectories(string path)
        {
            // Any exception thrown will be handled by the calling function
            return Directory.GetDirectories(path);
        }

        /// <summary>
        /// Method that lists the files of a given location
        /// </summary>
        /// <param name="path">Path of directory in which there is a need to get the list of files.
        /// Path given in form: c:/TextFolder, or complete drive c:/
        /// Note that path should not be terminated by (back)slash! In such case, the last part of the
        /// path is removed.</param>
        /// <returns>List of files as array of strings</returns>
        public string[] GetFiles(string path)
        {
            // Any exception thrown will be handled by the calling function
            return Directory.GetFiles(path);
        }

        /// <summary>
        /// Method that checks the existance of the directory
        /// </summary>
        /// <param name="path">Directory path to check</param>
        /// <returns>True if directory exists, otherwise false</returns>
        public bool DirectoryExists(string path)
        {
            // Directory.Exists returns false instead of throwing for null, empty, invalid or
            // inaccessible paths.
            return Directory.Exists(path);
        }

        /// <summary>
        /// Method that checks the existance of the file
        /// </summary>
        /// <param name="path">File path to check</param>
        /// <returns>True if file exists, otherwise false</returns>
        public bool FileExists(string path)
        {
            // File.Exists returns false for a directory path, as well as for null, empty or
            // inaccessible paths.
            return File.Exists(path);
        }

        /// <summary>
        /// Method that returns a list of file details for a given directory over local communication
        /// </summary>
        /// <remarks>
        /// Example of file details: path of the file, last write time, the size of file, the attributes 
        /// - if it is a directory or a file
        /// </remarks>
        /// <param name="path">Path of the directory in which the file details are obtained</param>
        /// <returns>List of file details</returns>
        public List<IFileDetail> GetFileDetails(string path)
        {
            // Only files are listed, not subdirectories. Directory.GetFiles throws for a missing
            // directory, and the caller must handle that.
            List<IFileDetail> list = new List<IFileDetail>();
            foreach (string filePath in Directory.GetFiles(path))
            {
                // Entries carry the paths returned by Directory.GetFiles, which begin with path as
                // given.
                list.Add(new LocalFileDetail(filePath));
            }
            return list;
        }
        #endregion
    }
}
