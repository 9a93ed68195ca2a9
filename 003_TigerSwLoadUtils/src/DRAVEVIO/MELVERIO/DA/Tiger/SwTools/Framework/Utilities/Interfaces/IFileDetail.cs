using System;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Interfaces
{
    /// <summary>
    /// Module name: IFileDetail.cs.
    /// 
    /// Description: Contains the IFileDetail interface: the details of one file or directory.
    /// </summary>
    public interface IFileDetail
    {
        String RawLine { get; set; }

        String FilePath { get; set; }

        long Size { get; set; }

        DateTime Modified { get; set; }

        bool IsDirectory { get; set; }
    }
}
