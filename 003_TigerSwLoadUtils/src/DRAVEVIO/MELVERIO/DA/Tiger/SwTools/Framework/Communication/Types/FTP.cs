/*
 * Wraps one Helpers.FTP Connection behind the IFTP interface: each session method forwards to the
 * connection, and the connection's callbacks become this object's events. The first Connect
 * creates the connection and subscribes its four callbacks. Disconnect keeps it, so a later
 * Connect reopens the same object. Progress callbacks become StatusEvent with a percentage.
 * Completed transfers and removals raise StatusEvent followed by FileOperationReadyEvent.
 * Disconnect, the log methods and the properties tolerate a missing connection; the remaining
 * methods dereference it.
 */
using System.IO;
using System.Text;
using System.Collections.Generic;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Enumerations;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.EventArgs;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Settings;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Modes;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Types
{
    /// <summary>
    /// FTP session over one Helpers.FTP.Connection. Failures reach the caller as the connection's
    /// exceptions; listings, progress and completed operations arrive as events.
    /// </summary>
    public class FTP : IFTP
    {
        /// <summary>
        /// Null until the first Connect, and not reset by Disconnect.
        /// </summary>
        private Connection _connection = null;

        #region Public

        #region Constructors

        /// <summary>
        /// Only stores the values; no connection is made here. Settings must be FTPSettings, or the
        /// cast in Connect throws InvalidCastException.
        /// </summary>
        public FTP(string handle, ISettings settings)
        {
            Handle = handle;
            Settings = settings;
        }

        #endregion Constructors

        #region Methods

        #region Private

        private void Connection_CertificateValidation(CertificateValidationEventArgs eventArgs)
        {
            // The same args object is passed on, so a handler that sets Valid sets it on the
            // instance the connection raised.
            if (CertificateValidationEvent != null) CertificateValidationEvent(this, eventArgs);
        }

        private void Connection_Progress(string source, string destination, FileOperation operation, int progress, long total)
        {
            // Example: progress 512 of total 2048 gives 25. A total of 0 or less reports 100
            // instead of dividing by zero. Multiplying by 100f makes the division floating point.
            float percentage = total > 0 ? 100f * progress / total : 100f;
            if (StatusEvent != null) StatusEvent(this, new StatusEventArgs(source, destination, operation, FileOperationStatus.InProgress, percentage));
        }

        private void Connection_Completed(string source, string destination, FileOperation operation)
        {
            // StatusEvent is raised before FileOperationReadyEvent, so status listeners see
            // Completed first.
            if (StatusEvent != null) StatusEvent(this, new StatusEventArgs(source, destination, operation, FileOperationStatus.Completed, 100f));
            if (FileOperationReadyEvent != null) FileOperationReadyEvent(this, new FileOperationReadyEventArgs());
        }

        private void Connection_RemoveCompleted(string target)
        {
            // A removal has no destination, so the constructor that takes only a target is used.
            if (StatusEvent != null) StatusEvent(this, new StatusEventArgs(target, FileOperation.Remove, FileOperationStatus.Completed, 100f));
            if (FileOperationReadyEvent != null) FileOperationReadyEvent(this, new FileOperationReadyEventArgs());
        }

        #endregion Private

        #region Public

        public void Connect()
        {
            // Creating and subscribing only once keeps the handlers from being attached twice when
            // Connect runs again after Disconnect.
            if (_connection == null)
            {
                _connection = new Connection((FTPSettings)Settings);
                _connection.CertificateValidation += Connection_CertificateValidation;
                _connection.Progress += Connection_Progress;
                _connection.Completed += Connection_Completed;
                _connection.RemoveCompleted += Connection_RemoveCompleted;
            }

            _connection.Open();
        }

        public void Disconnect()
        {
            if (_connection != null) _connection.Close();
        }

        public void AuthenticateUser(string username, string password)
        {
            // Like the other forwarding methods, this throws NullReferenceException if Connect has
            // never run.
            _connection.AuthenticateUser(username, password);
        }

        public void SetTransferMode(TransferModeEnum transferMode)
        {
            _connection.SetTrasferMode(transferMode);
        }

        public void SetEncoding(Encoding encoding)
        {
            _connection.SetEncoding(encoding);
        }

        public string CurrentDir()
        {
            return _connection.GetCurrentDir();
        }

        /// <summary>
        /// Lists the current remote directory and raises ListReadyEvent with its items.
        /// </summary>
        public void ListDir()
        {
            // This takes two round trips: the current directory is fetched first and then listed.
            // The event fires only after the listing returns.
            List<IListItem> items = _connection.GetDirectoryListing(_connection.GetCurrentDir());
            if (ListReadyEvent != null) ListReadyEvent(this, new ListReadyEventArgs(items));
        }

        public void CreateDir(string dir)
        {
            _connection.CreateDir(dir);
        }

        public void RemoveDir(string dir)
        {
            _connection.RemoveDir(dir);
        }

        public void ChangeDir(string path)
        {
            _connection.Cd(path);
        }

        public void ChangeToParentDir()
        {
            _connection.CdUp();
        }

        public void Rename(string from, string to)
        {
            _connection.Rename(from, to);
        }

        /// <summary>
        /// Downloads a file of the current remote directory into a local file (created or
        /// overwritten).
        /// </summary>
        public void ReadFile(string remoteFilePath, string localFilePath)
        {
            // FileMode.Create truncates an existing file. The file is created before the download
            // starts, so it stays on disk even if the transfer throws; using closes it either way.
            using (Stream localFile = new FileStream(localFilePath, FileMode.Create, FileAccess.Write))
            {
                _connection.ReadFile(remoteFilePath, localFilePath, localFile);
            }
        }

        /// <summary>
        /// Uploads a local file into the current remote directory.
        /// </summary>
        public void WriteFile(string remoteFilePath, string localFilePath)
        {
            // FileMode.Open throws if the local file is missing, before any command reaches the
            // server.
            using (Stream localFile = new FileStream(localFilePath, FileMode.Open, FileAccess.Read))
            {
                _connection.WriteFile(remoteFilePath, localFilePath, localFile);
            }
        }

        public void RemoveFile(string remoteFilePath)
        {
            _connection.RemoveFile(remoteFilePath);
        }

        public void AbortActiveFileTransfer()
        {
            _connection.AbortActiveFileTransfer();
        }

        public string GetLog()
        {
            // Returns an empty string before the first Connect instead of throwing.
            return _connection != null ? _connection.GetLog() : string.Empty;
        }

        public void ClearLog()
        {
            if (_connection != null) _connection.ClearLog();
        }

        public void GetFeatures()
        {
            _connection.GetFeatures();
        }

        public void GetSystemType()
        {
            _connection.GetSystemType();
        }

        #endregion Public

        #endregion Methods

        #region Properties

        public string Handle { get; private set; }

        public ISettings Settings { get; private set; }

        /// <summary>
        /// This and the following properties report offline, not logged in, Unknown and null while
        /// no connection exists.
        /// </summary>
        public bool Online
        {
            get { return _connection != null ? _connection.Online : false; }
        }

        public bool UserLoggedIn
        {
            get { return _connection != null ? _connection.UserLoggedIn : false; }
        }

        public ServerMode Server
        {
            get { return _connection != null ? _connection.Server : ServerMode.Unknown; }
        }

        public bool? SSLCertificateValid
        {
            get { return _connection != null ? _connection.CertificateValid : null; }
        }

        #endregion Properties

        #region Events

        public event CertificateValidationEventHandler CertificateValidationEvent;

        public event ListReadyEventHandler ListReadyEvent;

        public event StatusEventHandler StatusEvent;

        public event FileOperationReadyEventHandler FileOperationReadyEvent;

        #endregion Events

        #endregion Public
    }
}
