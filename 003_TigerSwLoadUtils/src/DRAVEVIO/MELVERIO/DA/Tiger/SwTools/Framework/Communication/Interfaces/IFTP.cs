using System.Text;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Enumerations;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces
{
    /// <summary>
    /// Module name: IFTP.cs.
    /// 
    /// Description: Contains the IFTP interface.
    /// </summary>
    public interface IFTP : ICommunication
    {
        /// <summary>
        /// Raised when the server certificate needs to be validated.
        /// </summary>
        event CertificateValidationEventHandler CertificateValidationEvent;

        /// <summary>
        /// Raised when the directory list is ready.
        /// </summary>
        event ListReadyEventHandler ListReadyEvent;

        /// <summary>
        /// Raised when the status changes.
        /// </summary>
        event StatusEventHandler StatusEvent;

        /// <summary>
        /// Raised when a file operation is ready.
        /// </summary>
        event FileOperationReadyEventHandler FileOperationReadyEvent;

        /// <summary>
        /// Sets the transfer mode.
        /// </summary>
        /// <param name="transferMode">Transfer mode</param>
        void SetTransferMode(TransferModeEnum transferMode);

        /// <summary>
        /// Sets the encoding.
        /// </summary>
        /// <param name="encoding">Encoding</param>
        void SetEncoding(Encoding encoding);

        /// <summary>
        /// Gets the current directory.
        /// </summary>
        /// <returns>Current directory</returns>
        string CurrentDir();

        /// <summary>
        /// Lists the current directory.
        /// </summary>
        void ListDir();

        /// <summary>
        /// Creates a directory.
        /// </summary>
        /// <param name="dir">Directory to create</param>
        void CreateDir(string dir);

        /// <summary>
        /// Removes a directory.
        /// </summary>
        /// <param name="dir">Directory to remove</param>
        void RemoveDir(string dir);

        /// <summary>
        /// Changes the current directory.
        /// </summary>
        /// <param name="path">Path to change to</param>
        void ChangeDir(string path);

        /// <summary>
        /// Changes to the parent directory.
        /// </summary>
        void ChangeToParentDir();

        /// <summary>
        /// Renames a file or a directory.
        /// </summary>
        /// <param name="from">Old name</param>
        /// <param name="to">New name</param>
        void Rename(string from, string to);

        /// <summary>
        /// Reads a remote file into a local file.
        /// </summary>
        /// <param name="remoteFilePath">Remote file path</param>
        /// <param name="localFilePath">Local file path</param>
        void ReadFile(string remoteFilePath, string localFilePath);

        /// <summary>
        /// Writes a local file to a remote file.
        /// </summary>
        /// <param name="remoteFilePath">Remote file path</param>
        /// <param name="localFilePath">Local file path</param>
        void WriteFile(string remoteFilePath, string localFilePath);

        /// <summary>
        /// Removes a remote file.
        /// </summary>
        /// <param name="remoteFilePath">Remote file path</param>
        void RemoveFile(string remoteFilePath);

        /// <summary>
        /// Aborts the active file transfer.
        /// </summary>
        void AbortActiveFileTransfer();

        /// <summary>
        /// Gets the communication log.
        /// </summary>
        /// <returns>Log text</returns>
        string GetLog();

        /// <summary>
        /// Clears the communication log.
        /// </summary>
        void ClearLog();

        /// <summary>
        /// Requests the server features.
        /// </summary>
        void GetFeatures();

        /// <summary>
        /// Requests the server system type.
        /// </summary>
        void GetSystemType();

        /// <summary>
        /// Indicates if the SSL certificate is valid.
        /// </summary>
        bool? SSLCertificateValid { get; }
    }
}
