namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.EventArgs
{
    /// <summary>
    /// Raised when a file operation (read, write, remove) has been confirmed by the server.
    /// </summary>
    public class FileOperationReadyEventArgs : System.EventArgs
    {
    }
}
