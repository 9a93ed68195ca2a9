namespace TigerSwLoadUtils.IO
{
    /// <summary>
    /// One file dialog filter entry, e.g. ("IED info files", "xml") gives
    /// "IED info files (*.xml)|*.xml".
    /// </summary>
    public class FileType
    {
        public FileType(string description, string extension)
        {
            Description = description;
            Extension = extension;
        }

        public string Description { get; private set; }

        public string Extension { get; private set; }

        public string Filter
        {
            get { return string.Format("{0} (*.{1})|*.{1}", Description, Extension); }
        }
    }
}
