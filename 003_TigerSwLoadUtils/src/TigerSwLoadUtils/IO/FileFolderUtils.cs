/*
 * Reports whether a path is a directory by testing the Directory bit of its file-system
 * attributes.
 */
using System.IO;

namespace TigerSwLoadUtils.IO
{
    public static class FileFolderUtils
    {
        public static bool IsFolder(string filePath)
        {
            FileAttributes fAttributes = File.GetAttributes(filePath);

            return ((fAttributes & FileAttributes.Directory) == FileAttributes.Directory);
        }
    }
}
