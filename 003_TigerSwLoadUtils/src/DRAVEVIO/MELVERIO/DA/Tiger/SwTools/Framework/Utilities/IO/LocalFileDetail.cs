using System;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Interfaces;
using System.Xml.Serialization;
using System.IO;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.IO
{
    /// <summary>
    /// Module name: LocalFileDetail.cs.
    /// 
    /// Description: Contains the LocalFileDetail class.
    /// </summary>
    public class LocalFileDetail : IFileDetail
    {
        #region Class members

        private String _rawLine;
        private String _filePath;
        private long _size;
        private DateTime _modified;
        private bool _isDirectory;

        #endregion // Class members

        #region Class properties

        /// <summary>
        /// Property that gets the raw line for a given file/directory list item
        /// </summary>
        [XmlAttribute("RawLine")]
        public String RawLine
        {
            get { return this._rawLine; }
            set { this._rawLine = value; }
        }

        /// <summary>
        /// Property that gets the path of the file item
        /// </summary>
        [XmlAttribute("FilePath")]
        public String FilePath
        {
            get { return this._filePath; }
            set { this._filePath = value; }
        }

        /// <summary>
        /// Propery that gets the size of the file item
        /// </summary>
        [XmlAttribute("Size")]
        public long Size
        {
            get { return this._size; }
            set { this._size = value; }
        }

        /// <summary>
        /// Property that gets the last modified date of the file
        /// </summary>
        [XmlAttribute("Modified")]
        public DateTime Modified
        {
            get { return this._modified; }
            set { this._modified = value; }
        }

        /// <summary>
        /// Property that gets if an file item is a directory or not
        /// </summary>
        [XmlAttribute("IsDirectory")]
        public bool IsDirectory
        {
            get { return this._isDirectory; }
            set { this._isDirectory = value; }
        }

        #endregion // Class properties

        #region Constructors

        /// <summary>
        /// Default constructor for the FileDetail object
        /// </summary>
        public LocalFileDetail()
        { }

        /// <summary>
        /// Constructor for the FileDetail object
        /// </summary>
        public LocalFileDetail(String filePath)
        {
            // FileInfo.Length throws FileNotFoundException when the path does not exist or names a
            // directory.
            FileInfo fi = new FileInfo(filePath);

            // FileInfo.ToString returns the path as passed in, not a listing line as the FTP
            // details hold.
            this.RawLine = fi.ToString();
            // FullName is the absolute path, even when filePath was relative.
            this.FilePath = fi.FullName;
            this.Size = fi.Length;
            // LastWriteTime is in local time.
            this.Modified = fi.LastWriteTime;

            // IsDirectory is decided by the file system, not by the name: a file without an
            // extension, such as "c:\Data\README", gives false.
            if (Directory.Exists(filePath))
            {
                this.IsDirectory = true;
            }
            else
            {
                this.IsDirectory = false;
            }
        }

        #endregion // Constructors
    }
}
