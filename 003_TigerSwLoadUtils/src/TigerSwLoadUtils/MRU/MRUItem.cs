using System.IO;

namespace TigerSwLoadUtils.MRU
{
    /// <summary>
    /// One recently used file: its path and the file name shown in menus.
    /// </summary>
    public class MRUItem
    {
        public MRUItem(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; private set; }

        public string DisplayName
        {
            get { return Path.GetFileName(FilePath); }
        }
    }
}
