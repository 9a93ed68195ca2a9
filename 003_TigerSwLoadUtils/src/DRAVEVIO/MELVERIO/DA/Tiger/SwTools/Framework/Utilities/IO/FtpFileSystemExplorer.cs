using System;
using System.Collections.Generic;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.ListItems;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Interfaces;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.IO
{
    /// <summary>
    /// Module name: FtpFileSystemExplorer.cs
    /// 
    /// Description: Contains FtpFileSystemExplorer functions.
    /// </summary>
    public class FtpFileSystemExplorer : IFileSystemExplorer
    {
        private IFTP _communication = null;
        private String _currentDir = String.Empty;
        private String _currentDriveLetter = String.Empty;
        private bool _driveChanged = false;
        /// <summary>
        /// Set only by the ListReadyEvent handler and polled by WaitForDirList. Every listing path
        /// calls Reset before ListDir, so a flag left over from an earlier reply is never taken as
        /// the new one.
        /// </summary>
        private bool _listDirReady = false;
        private String[] _directories = null;
        private String[] _files = null;
        private List<IListItem> _listItems = null;

        /// <summary>
        /// Constructor for the Ftp File System Explorer
        /// </summary>
        /// <param name="communication">An instance of a FTP communication object</param>
        public FtpFileSystemExplorer(IFTP communication)
        {
            _communication = communication;
            // The handler stays attached for the life of the communication object. Every
            // ListReadyEvent it raises overwrites this explorer's cached items, even one for a
            // listing requested elsewhere.
            _communication.ListReadyEvent +=
                new ListReadyEventHandler(Communication_ListReadyEvent);
        }

        /// <summary>
        /// Event triggered on communication when the list is read.
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Type of event arguments - list of items includes IListItem (file or 
        /// directory)</param>
        private void Communication_ListReadyEvent(object sender,
            DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.EventArgs.ListReadyEventArgs e)
        {
            // Stored before the null check. A reply with no items leaves _listItems null and the
            // arrays as Reset left them (null), yet the ready flag is still raised.
            this._listItems = e.Items;

            if (e.Items != null)
            {
                ParseItems(e.Items);
            }

            // Raised only after parsing, so a waiter released by WaitForDirList finds both arrays
            // filled.
            _listDirReady = true;
        }

        /// <summary>
        /// Resets the ftp file system explorer
        /// </summary>
        private void Reset()
        {
            _listDirReady = false;
            _directories = null;
            _files = null;
            _driveChanged = false;
        }

        /// <summary>
        /// Parses the IListItems, and separates the directories and the files into seperate lists
        /// </summary>
        /// <remarks>
        /// Type cast directory is not redundant code. 
        /// </remarks>
        /// <param name="items">List of IListItems to parse</param>
        private void ParseItems(List<IListItem> items)
        {
            List<String> dirs = new List<String>();
            List<String> files = new List<String>();

            foreach (IListItem item in items)
            {
                // Directory and File here are the ListItems types, not System.IO types.
                if (item is Directory)
                {
                    dirs.Add(item.Name);
                }
                else if (item is DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.ListItems.File)
                {
                    files.Add(item.Name);
                }
                else
                {
                    // The exception leaves the handler before the ready flag is set, so the
                    // waiting call fails with the timeout exception instead.
                    throw new Exception("Unknown type!");
                }
            }
            _directories = dirs.ToArray();
            _files = files.ToArray();
        }

        /// <summary>
        /// Method that waits until the list of directories is ready to read
        /// </summary>
        private void WaitForDirList()
        {
            // 100 ms steps up to 5000 ms: a listing must arrive within about 5 s, reported as 5000
            // / 1000 = "5 seconds".
            int maxWaitMs = 5000;
            int stepMs = 100;
            int waitedMs = 0;
            while (_listDirReady == false)
            {
                System.Threading.Thread.Sleep(stepMs);
                waitedMs += stepMs;
                if (waitedMs >= maxWaitMs)
                {
                    throw new Exception(String.Format("Directory list not ready in {0} seconds!",
                        (maxWaitMs / 1000).ToString()));
                }
            }
        }

        /// <summary>
        /// Method that returns a list of IFileDetail objects that stores all information given in
        /// the list directory command over FTP.
        /// </summary>
        /// <returns>Generic list of IFileDetail objects (or FtpFileDetail object)</returns>
        private List<IFileDetail> GetFileDetailsList()
        {
            List<IFileDetail> list = new List<IFileDetail>();
            // Uses the items from the last ListReadyEvent. A foreach over a null list throws
            // NullReferenceException.
            foreach (IListItem item in _listItems)
            {
                list.Add(new FtpFileDetail(item));
            }
            return list;
        }

        #region IFileSystemExplorer Members

        /// <summary>
        /// Method that gets the formatted path that needs to be sent to list directory command.
        /// </summary>
        /// <param name="path">Path of directory that should be listed</param>
        /// <returns>Formatted path</returns>
        public string GetFormattedPath(string path)
        {
            // The first character is the drive letter. An empty path makes Substring throw. The
            // comparison is case-sensitive, so "c" and "C" count as different drives.
            string drive = path.Substring(0, 1);
            if (drive != _currentDriveLetter)
            {
                // change to c:, d:, z:
                _communication.ChangeDir(String.Format("{0}:", drive));
                _currentDriveLetter = drive;

                // Makes the next listing call bypass the cached arrays; Reset clears this flag
                // again.
                _driveChanged = true;
            }
            // Length 3 is a bare drive such as "c:\", which maps to the root "/".
            if (path.Length == 3)
            {
                return "/"; // only drive passed
            }
            else
            {
                // Everything after the first backslash: "c:\Logs\Old" gives "Logs\Old". With no
                // backslash IndexOf is -1, so the whole path is returned.
                return path.Substring(path.IndexOf("\\") + 1); // remove drive letter + : + first separator
            }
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
            if (_driveChanged == false)
            {
                // A cache hit needs no drive change, the same path and a finished listing. Only
                // _files is checked because ParseItems always sets both arrays together.
                if (_currentDir == path && _files != null)
                {
                    return _directories;
                }
            }

            // Clears the ready flag and arrays first, so WaitForDirList waits for this ListDir
            // reply and not an older one.
            this.Reset();
            _communication.ChangeDir("/");     // always go to root before changing dir
            _communication.ChangeDir(path);
            _communication.ListDir();

            WaitForDirList();

            return _directories;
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
            if (_driveChanged == false)
            {
                if (_currentDir == path && _files != null)
                {
                    return _files;
                }
            }

            this.Reset();
            _communication.ChangeDir("/");     // always go to root before changing dir
            _communication.ChangeDir(path);
            _communication.ListDir();

            WaitForDirList();

            return _files;
        }

        /// <summary>
        /// Method that checks the existance of the directory
        /// </summary>
        /// <param name="path">Directory path to check</param>
        /// <returns>True if directory exists, otherwise false</returns>
        public bool DirectoryExists(string path)
        {
            // The root is reported as existing without a round trip.
            if (path == "/")
                return true;

            this.Reset();
            // Lists the server's current directory, not path. Only the last segment of path is
            // compared, ignoring case: "c:\Data\Logs" matches an entry "logs".
            _communication.ListDir();

            WaitForDirList();

            foreach (string directory in _directories)
            {
                if (directory.ToLower() == System.IO.Path.GetFileName(path).ToLower())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Method that checks the existance of the file
        /// </summary>
        /// <param name="path">File path to check</param>
        /// <returns>True if file exists, otherwise false</returns>
        public bool FileExists(string path)
        {
            // Same as DirectoryExists: the current directory is listed and only the file name part
            // of path is matched, ignoring case.
            this.Reset();
            _communication.ListDir();

            WaitForDirList();

            foreach (string file in _files)
            {
                if (file.ToLower() == System.IO.Path.GetFileName(path).ToLower())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Method that returns a list of file details for a given directory over FTP communication
        /// </summary>
        /// <remarks>
        /// Example of file details: path of the file, last write time, the size of file, the attributes 
        /// - if it is a directory or a file
        /// </remarks>
        /// <param name="path">Path of the directory in which the file details are obtained</param>
        /// <returns>List of file details</returns>
        public List<IFileDetail> GetFileDetails(string path)
        {
            if (this._driveChanged == false)
            {
                if (this._currentDir == path && _files != null)
                {
                    return this.GetFileDetailsList();
                }
            }

            this.Reset();
            _communication.ChangeDir("/");     // always go to root before changing dir
            _communication.ChangeDir(path);
            _communication.ListDir();

            WaitForDirList();

            return this.GetFileDetailsList();
        }

        #endregion
    }
}
