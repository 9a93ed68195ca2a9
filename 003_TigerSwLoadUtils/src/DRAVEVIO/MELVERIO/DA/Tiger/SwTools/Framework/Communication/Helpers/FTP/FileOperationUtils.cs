/*
 * Maps a FileOperation value to a present-participle label for display, for example Write gives
 * "Uploading".
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP
{
    public static class FileOperationUtils
    {
        public static string GetDescription(FileOperation fileOperation)
        {
            switch (fileOperation)
            {
                case FileOperation.Read:
                    return "Downloading";
                case FileOperation.Write:
                    return "Uploading";
                case FileOperation.Remove:
                    return "Removing";
                case FileOperation.Rename:
                    return "Renaming";
                // Any value other than Read, Write, Remove and Rename returns this fixed text
                // instead of throwing.
                default:
                    return "Description not available.";
            }
        }
    }
}
