using System;
using System.Xml.Serialization;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.ListItems;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Interfaces;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.IO
{
    /// <summary>
    /// Module name: FtpFileDetail.cs.
    /// 
    /// Description: Contains the FtpFileDetail class.
    /// </summary>
    public class FtpFileDetail : IFileDetail
    {
        #region Class members

        /// <summary>
        /// The fields back read/write properties marked XmlAttribute. XmlSerializer needs those
        /// setters and the parameterless constructor.
        /// </summary>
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
        public FtpFileDetail()
        { }

        /// <summary>
        /// Constructor for the FileDetail object
        /// </summary>
        public FtpFileDetail(IListItem listItem)
        {
            // Copies the listing fields as the server reported them. FilePath receives the item's
            // Name, not a full path.
            this.RawLine = listItem.RawLine;
            this.FilePath = listItem.Name;
            this.Size = listItem.Size;
            this.Modified = listItem.Modified;

            // Only the ListItems Directory type gives true; File and any other item type give
            // false.
            if (listItem is Directory)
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
