using System.Collections.Generic;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Interfaces
{
    /// <summary>
    /// Module name: IFileSystemExplorer.cs.
    /// 
    /// Description: Contains the IFileSystemExplorer interface: browsing a local or remote file system.
    /// </summary>
    public interface IFileSystemExplorer
    {
        string GetFormattedPath(string path);

        string[] GetDirectories(string path);

        string[] GetFiles(string path);

        bool DirectoryExists(string path);

        bool FileExists(string path);

        List<IFileDetail> GetFileDetails(string path);
    }
}
