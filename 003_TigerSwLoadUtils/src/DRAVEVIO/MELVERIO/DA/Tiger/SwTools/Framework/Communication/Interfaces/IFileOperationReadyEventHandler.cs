using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.EventArgs;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces
{
    /// <summary>
    /// Module name: IFileOperationReadyEventHandler.cs.
    /// 
    /// Description: Contains the FileOperationReady event handler type.
    /// </summary>
    public delegate void FileOperationReadyEventHandler(object sender, FileOperationReadyEventArgs e);
}
