/*
 * Drives one FTP session through a ChannelManager. It opens the control channel, classifies the
 * server by its greeting, optionally secures the channel, logs in, and runs directory, rename,
 * delete and transfer commands. Each command follows one path: Write sends it but refuses while
 * older replies are unread, Read polls for replies up to the configured timeout, and the first
 * reply's code decides between success and a typed exception. Listings and transfers enter passive
 * mode, wait for a preliminary reply, open a data channel, stream it, close it and check a final
 * reply. Every step appends to one shared text log, and progress, completion, removal and
 * certificate checks are raised as events.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.IO;

using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Channels;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Managers;

using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Modes;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Settings;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Exceptions;

using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.ListItems;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.EventArgs;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Enumerations;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Objects;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP
{
    /// <summary>
    /// Establishes FTP connection and provides FTP commands.
    /// </summary>
    internal class Connection :
        IDisposable
    {
        #region Private members

        /// <summary>
        /// Represents buffer block size.
        /// </summary>
        private const int BLOCK_SIZE = 1024;

        /// <summary>
        /// FTP settings to be used for this connection.
        /// </summary>
        private FTPSettings _settings = null;

        /// <summary>
        /// Channel manager which manages all FTP communication channels.
        /// </summary>
        private ChannelManager _channelManager = null;

        /// <summary>
        /// Represents transfer mode to be used.
        /// </summary>
        private DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Enumerations.TransferModeEnum _transferMode;

        /// <summary>
        /// Actual current directory.
        /// </summary>
        private ServerPath _currentDir = new ServerPath("..", ".", new char[] { '/' });

        /// <summary>
        /// Holds log data.
        /// </summary>
        private StringBuilder _log = new StringBuilder();
    
        /// <summary>
        /// Indicates is user logged in.
        /// </summary>
        private bool _userLoggedIn = false;

        /// <summary>
        /// Represents is last received certificate valid.
        /// </summary>
        private bool? _certValid = null;

        /// <summary>
        /// Represents current server mode.
        /// </summary>
        private ServerMode _serverMode = ServerMode.Unknown;

        /// <summary>
        /// Indicates is user logged in.
        /// </summary>
        public bool UserLoggedIn { get { return _userLoggedIn; } private set { _userLoggedIn = value; } }

        #endregion Private members


        #region Constructor

        /// <summary>
        /// Creates a connection using the given FTP settings.
        /// </summary>
        /// <param name="settings">Represents FTP settings.</param>
        public Connection(FTPSettings settings)
        {
            // The settings object is kept by reference and also handed to the channel manager.
            // Open may later overwrite its Security value for an FTPS server, and CheckSecurity,
            // OpenDataChannel and WaitServerReply all read this same object.
            _settings = settings;
            _channelManager = new ChannelManager(settings);
            // AppendLine with Environment.NewLine writes two line breaks, so the log starts with
            // blank lines. ClearLog swaps in a fresh builder and does not add this header again.
            _log.AppendLine(Environment.NewLine);
        }

        #endregion Constructor


        #region Protected methods

        /// <summary>
        /// Invokes ReportProgress events.
        /// </summary>
        /// <param name="source">Represents a source file or directory.</param>
        /// <param name="destination">Represents a destination file or directory.</param>
        /// <param name="operation">Represents operation.</param>
        /// <param name="progress">Represents a progress.</param>
        /// <param name="total">Represents a source file size in bytes.</param>
        protected void OnProgress(string source, string destination, FileOperation operation, int progress, long total)
        {
            // Called from the ReadFile and WriteFile loops after each chunk, on the same thread as
            // the transfer. progress is the running byte count and total is the expected size as
            // each loop computes it. With no subscriber nothing happens.
            if (Progress != null) Progress(source, destination, operation, progress, total);
        }

        /// <summary>
        /// Invokes ReportCompleted events.
        /// </summary>
        /// <param name="source">Represents a source file or directory.</param>
        /// <param name="destination">Represents a destination file or directory.</param>
        /// <param name="operation">Represents operation.</param>
        protected void OnCompleted(string source, string destination, FileOperation operation)
        {
            // Raised only after the server's final reply confirms a transfer. A transfer that
            // throws on the way never reaches this call, so subscribers see completion only for
            // confirmed transfers.
            if (Completed != null) Completed(source, destination, operation);
        }

        /// <summary>
        /// Invokes DeleteCompleted event.
        /// </summary>
        /// <param name="target">Represents a target.</param>
        protected void OnRemoveCompleted(string target)
        {
            // Raised only by RemoveFile, and only when the delete is acknowledged. RemoveDir does
            // not raise it.
            if (RemoveCompleted != null) RemoveCompleted(target);
        }

        #endregion Protected methods


        #region Private methods

        /// <summary>
        /// Executes FTP security data exchange sequence.
        /// </summary>
        private void ExecuteSecurityDataExchange()
        {
            // Called only from CheckSecurity when Security is ExplicitSSL. TLS is tried first, and
            // SSL only when the server does not advertise AUTH TLS. Both checks read the feature
            // list that GetFeatures fetched, which Open arranges by calling it first. reply stays
            // null only in the branch that throws, so it is always set by the time its code is
            // checked below.
            ServerReply reply = null;
            string commandText;
            List<ServerReply> serverReplies;

            // Check is explicit authentication with TLS supported.
            if (_channelManager.HasFeature("AUTH TLS"))
            {
                WriteLog("\tControl channel supports TLS.");
                WriteLog("");

                // Try AUTH TLS.
                commandText = string.Format("{0} {1}", CommandManager.GetCmd(CommandEnum.AuthenticationMechanism), "TLS");
                Write(commandText);
                serverReplies = Read();

                // An empty list means Read timed out or the channel manager returned nothing. Only
                // the first reply is inspected in every case.
                if (serverReplies.Count == 0) throw new ChannelException(ChannelException.Type.NoReply);

                reply = serverReplies[0];
                WriteLog(string.Format("\tServer replied: {0}", reply.Reply));
                WriteLog("");
            }
            // Check is explicit authentication with SSL supported.
            else if (_channelManager.HasFeature("AUTH SSL"))
            {
                WriteLog("\tControl channel supports SSL.");
                WriteLog("");

                // Try AUTH SSL.
                commandText = string.Format("{0} {1}", CommandManager.GetCmd(CommandEnum.AuthenticationMechanism), "SSL");
                Write(commandText);
                serverReplies = Read();

                if (serverReplies.Count == 0) throw new ChannelException(ChannelException.Type.NoReply);

                reply = serverReplies[0];
                WriteLog(string.Format("\tServer replied: {0}", reply.Reply));
                WriteLog("");
            }
            else
            {
                WriteLog("\tServer does not support explicit secure communication.");
                WriteLog("");
                // Explicit security was requested, but neither AUTH mechanism is advertised. The
                // startup sequence stops here and does not continue unencrypted.
                throw new SslException(SslException.Type.SslNotSupported);
            }

            // Only the security-data-exchange-complete code lets the control channel be wrapped.
            // The callback sends every certificate decision through ValidateServerCertificate and
            // so to the CertificateValidation event. Any other reply throws and leaves the channel
            // unencrypted.
            if (reply.Code.Enumeration == ReturnCodeEnum.SecurityDataExchangeComplete)
            {
                WriteLog("\tSecuring control channel...");
                _channelManager.SecureControlChannel(new RemoteCertificateValidationCallback(ValidateServerCertificate));
                WriteLog("\tControl channel secured.");
                WriteLog("");
            }
            else throw new ServerReplyException(ServerReplyException.Type.UnexpectedReply, string.Format("Server reply was not {0}", reply.Type.Purpose), null);
        }

        /// <summary>
        /// Checks security.
        /// </summary>
        private void CheckSecurity()
        {
            // Commands are sent only for ExplicitSSL. None and ImplicitSSL only write log lines
            // and send nothing here. A Security value outside the three cases falls through the
            // switch with just the surrounding log entries.
            WriteLog("Checking security ...");
            WriteLog("");

            switch (_settings.Security)
            {
                // Type is Insecure, previous commands open regular data channel.
                case SecurityMode.None:
                    WriteLog("\tUsing insecure communication.");
                    WriteLog("");
                    break;

                // Type is ImplicitSSL, previous commands open secure data channel.
                case SecurityMode.ImplicitSSL:
                    WriteLog("\tSecurity mode set to implicit SSL.");
                    WriteLog("");
                    break;

                // Type is ExplicitSSL, execute security data exchange.
                case SecurityMode.ExplicitSSL:
                    WriteLog("\tSecurity mode set to explicit SSL.");
                    WriteLog("");
                    // Needs an open control channel and a fetched feature list. Open supplies both
                    // by running OpenControlChannel and GetFeatures first.
                    ExecuteSecurityDataExchange();
                    break;
            }

            WriteLog("Security checked.");
            WriteLog("");
        }

        /// <summary>
        /// Waits for the server to reply.
        /// </summary>
        /// <returns></returns>
        private bool WaitServerReply()
        {
            // Returns true when it timed out, not when a reply arrived, and Read relies on that
            // meaning. It polls ServerReplyAvailable in 100 ms slices and counts only slept time,
            // so the wait is rounded up to whole slices. With Timeout 250 it gives up after three
            // slices, or 300 ms. With a Timeout of 0 or less it gives up after the first slice. A
            // reply that is already waiting skips the loop.
            WriteLog("\tWaiting server reply...");
            int sleepSlice = 100;
            int sliceCounter = 0;
            bool isTimedOut = false;

            while (!_channelManager.ServerReplyAvailable)
            {
                Thread.Sleep(sleepSlice);
                sliceCounter += sleepSlice;

                if (sliceCounter >= _settings.Timeout)
                {
                    isTimedOut = true;
                    break;
                }
            }

            // The elapsed value is the slept total, not measured time. A reply that was already
            // available is logged as 0 milliseconds.
            if (isTimedOut) WriteLog(string.Format("\tTimed out. Server did not respond in {0} milliseconds.", _settings.Timeout.ToString()));
            else WriteLog(string.Format("\t{0} milliseconds elapsed before server replied.", sliceCounter.ToString()));

            return isTimedOut;
        }

        /// <summary>
        /// Writes info into log.
        /// </summary>
        /// <param name="message"></param>
        private void WriteLog(string message)
        {
            // Every log entry passes through here. The builder only grows until ClearLog replaces
            // it, so a long session keeps every line, including transfer listings.
            _log.AppendLine(message);
        }

        /// <summary>
        /// Opens control channel.
        /// </summary>
        private void OpenControlChannel()
        {
            // The greeting is read straight after the channel opens, before any command is
            // written, so no stale-reply check is involved yet. The reply confirms the service is
            // ready and sets _serverMode, which Open uses to choose the rest of the startup
            // sequence.
            WriteLog("\tOpening control channel...");
            WriteLog("");

            _channelManager.OpenControlChannel();

            List<ServerReply> replies = Read();
            if (replies.Count == 0) throw new ChannelException(ChannelException.Type.NoReply);
            ServerReply reply = replies[0];

            WriteLog(string.Format("\tServer replied: {0}", reply.Reply));
            WriteLog("");

            if (reply.Code.Enumeration == ReturnCodeEnum.ServiceReadyForNewUser)
            {
                // Greetings are compared as exact whole strings. Any difference in wording, case
                // or spacing classifies the server as StandardFTPServer, and Open then skips
                // features, security and system type.
                if (reply.Reply == "220 BOOTLOADER FTP server!")
                {
                    _serverMode = ServerMode.TigerBootloaderFTPServer;
                }
                else if (reply.Reply == "220 FTP server ready.")
                {
                    _serverMode = ServerMode.TigerApplicationFTPServer;
                }
                else if (reply.Reply == "220 FTPS server ready.")
                {
                    _serverMode = ServerMode.TigerApplicationFTPSServer;
                }
                else
                {
                    _serverMode = ServerMode.StandardFTPServer;
                }
            }
            else
            {
                // The expected code is looked up from the return-code table only to word the
                // exception message. _serverMode stays at its previous value when this throws.
                ReturnCode code = (ReturnCode)ReturnCodeManager.ReturnCodes[ReturnCodeEnum.ServiceReadyForNewUser];
                string message = string.Format("\tExpecting code {0} but server replied: {1}", code.Code, reply.Reply);
                throw new ServerReplyException(ServerReplyException.Type.UnexpectedReply, message, null);
            }

            WriteLog("\tOpened control channel.");
            WriteLog("");
        }

        /// <summary>
        /// Opens data channel.
        /// </summary>
        /// <returns></returns>
        private void OpenDataChannel()
        {            
            // Any Security other than None, including ImplicitSSL and ExplicitSSL, opens a secure
            // data channel with the same certificate callback as the control channel. Callers open
            // the data channel only after the server's preliminary reply to a listing or transfer
            // command.
            if (_settings.Security == SecurityMode.None)
            {
                WriteLog("\tOpening data channel...");
                _channelManager.OpenDataChannel();
                WriteLog("\tOpened data channel.");
            }
            else
            {
                WriteLog("\tOpening secure data channel...");
                _channelManager.OpenSecureDataChannel(new RemoteCertificateValidationCallback(ValidateServerCertificate));
                WriteLog("\tOpened secure data channel.");
            }

            WriteLog("");
        }

        /// <summary>
        /// Enters passive mode.
        /// </summary>
        private void EnterPassiveMode()
        {
            // Called before each listing or transfer command is written, so the passive endpoint
            // is set up before the server starts sending. This class reads no reply for it.
            WriteLog("\tEntering passive mode...");
            _channelManager.EnterPassiveMode();
            WriteLog("\tNow in passive mode.");
            WriteLog("");
        }

        /// <summary>
        /// Closes data channel.
        /// </summary>
        private void CloseDataChannel()
        {
            // Used on success and also before throwing on a refused transfer, so a failed transfer
            // command does not leave the passive data channel open.
            WriteLog("\tClosing data channel...");
            _channelManager.CloseDataChannel();
            WriteLog("\tData channel closed.");
            WriteLog("");
        }

        /// <summary>
        /// Writes text command to the server.
        /// </summary>
        /// <param name="command">Represents a command to be written to the server via control channel.</param>
        private void Write(string command)
        {
            // A new command is refused while earlier replies are still unread, so that a stale
            // reply is never taken as the answer to this command. Reading ServerRepliesWaiting
            // consumes those replies, so they are read once and listed in the exception.
            string repliesWaiting = ServerRepliesWaiting;
            if (!String.IsNullOrEmpty(repliesWaiting))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Check sequence because there are following server replies waiting:");
                sb.AppendLine("");
                sb.AppendLine(repliesWaiting);

                // A plain Exception is thrown, not one of the FTP exception types. Its message
                // lists the unread replies, which were consumed while the property was read.
                throw new Exception(sb.ToString());
            }

            // The command is sent before it is logged. If sending throws, no log line is written
            // for it.
            _channelManager.WriteToControlChannel(command);

            // Passwords are never written into the log.
            string passwordPrefix = string.Format("{0} ", CommandManager.GetCmd(CommandEnum.AuthenticationPassword));
            string loggedCommand = command.StartsWith(passwordPrefix) ? passwordPrefix + "****" : command;

            WriteLog(string.Format("\tWrote command {0} to control channel.", loggedCommand));
            WriteLog("");
        }

        /// <summary>
        /// Reads server reply from the control channel.
        /// </summary>
        /// <returns></returns>
        private List<ServerReply> Read()
        {
            // Starts as an empty list, so a timeout returns an empty list rather than null. Every
            // caller treats zero replies as ChannelException NoReply. When replies are present all
            // of them are returned, but callers use only the first.
            List<ServerReply> serverReplies = new List<ServerReply>();

            if (!WaitServerReply())
            {
                // WaitServerReply returned false, meaning a reply became available, so all replies
                // the channel manager holds are collected at once.
                serverReplies = _channelManager.GetServerReplies();

                if (serverReplies.Count == 0)
                {
                    WriteLog("\tServer did not reply or failed to get server replies!");
                }
                else
                {
                    if (serverReplies.Count == 1)
                    {
                        WriteLog(string.Format("\tOne server reply read from control channel.", serverReplies.Count.ToString()));
                    }
                    else
                    {
                        WriteLog(string.Format("\t{0} server replies read from control channel.", serverReplies.Count.ToString()));
                    }
                }
            }

            return serverReplies;
        }

        #endregion Private methods


        #region Public methods

        /// <summary>
        /// Opens FTP connection.
        /// </summary>
        internal void Open()
        {
            // OpenControlChannel sets _serverMode from the greeting. Bootloader and standard
            // servers do nothing more here. The two application modes fetch features, settle
            // security and query the system type in that order, because the security exchange
            // reads the feature list.
            WriteLog("Opening connection...");
            WriteLog("");

            OpenControlChannel();

            switch (_serverMode)
            {
                case ServerMode.TigerApplicationFTPServer:
                    GetFeatures();
                    CheckSecurity();
                    GetSystemType();
                    break;

                case ServerMode.TigerApplicationFTPSServer:
                    // An FTPS greeting forces explicit SSL whatever was configured. CheckSecurity
                    // then runs the AUTH exchange, and every later OpenDataChannel opens a secure
                    // channel.
                    _settings.Security = SecurityMode.ExplicitSSL;
                    GetFeatures();
                    CheckSecurity();
                    GetSystemType();
                    break;
            }

            WriteLog("Connection open.");
            WriteLog("");
        }

        /// <summary>
        /// Closes FTP connection.
        /// </summary>
        internal void Close()
        {
            // A failure while closing is logged and not rethrown, and UserLoggedIn is cleared in
            // finally. Close can therefore be called after earlier errors without throwing.
            WriteLog("Closing connection...");

            try
            {
                _channelManager.CloseAllChannels();
                WriteLog("Connection closed.");
                WriteLog("");
            }
            catch (Exception err)
            {
                WriteLog(string.Format("Failed to close connection. Exception: {0}", err.Message));
                WriteLog("");
            }
            finally
            {
                UserLoggedIn = false;
            }
        }

        /// <summary>
        /// Authenticates the user.
        /// </summary>
        internal void AuthenticateUser(string username, string password)
        {
            // The flag is cleared first, so any exception below leaves it false. It becomes true
            // only on the last line, after a logged-in reply.
            UserLoggedIn = false;
            WriteLog("Authenticating user...");
            WriteLog("");

            // The user name is sent as given. The reply code then chooses between finishing at
            // once, sending the password, rejecting the credentials, or an unexpected-reply
            // exception.
            Write(string.Format("{0} {1}", CommandManager.GetCmd(CommandEnum.AuthenticationUsername), username));

            List<ServerReply> serverReplies = Read();
            if (serverReplies.Count == 0) throw new ChannelException(ChannelException.Type.NoReply);
            ServerReply serverReply = serverReplies[0];
            WriteLog(string.Format("\tServer replied: {0}", serverReply.Reply));
            WriteLog("");

            string exceptionMessage = string.Empty;
            ReturnCode code;

            switch (serverReply.Code.Enumeration)
            {
                // The server accepted the user without a password, so the password argument is
                // never sent.
                case ReturnCodeEnum.UserLoggedIn:
                    break;
                case ReturnCodeEnum.UserNameOkay:
                    // Write password.
                    Write(string.Format("{0} {1}", CommandManager.GetCmd(CommandEnum.AuthenticationPassword), password));

                    // Read the server reply.
                    serverReplies = Read();
                    if (serverReplies.Count == 0) throw new ChannelException(ChannelException.Type.NoReply);
                    serverReply = serverReplies[0];

                    WriteLog(string.Format("\tServer replied: {0}", serverReply.Reply));
                    WriteLog("");

                    if (serverReply.Code.Enumeration == ReturnCodeEnum.UserLoggedIn)
                    {
                        break;
                    }
                    else
                    {
                        code = (ReturnCode)ReturnCodeManager.ReturnCodes[ReturnCodeEnum.UserLoggedIn];
                        exceptionMessage = string.Format("\tExpecting code {0} but server replied: {1}", code.Code, serverReply.Reply);
                        throw new ServerReplyException(ServerReplyException.Type.UnexpectedReply, exceptionMessage, null);
                    }
                case ReturnCodeEnum.InvalidCredentials:
                    // Rejected credentials become a ConnectionException with
                    // InvalidUserOrPassword, not a reply exception, so callers can tell them
                    // apart.
                    throw new ConnectionException(ConnectionException.Type.InvalidUserOrPassword);
                default:
                    // Any other code produces a message that lists the three accepted codes,
                    // looked up from the return-code table, together with the raw reply.
                    ReturnCode loggedIn = (ReturnCode)ReturnCodeManager.ReturnCodes[ReturnCodeEnum.UserLoggedIn];
                    ReturnCode userNameOkay = (ReturnCode)ReturnCodeManager.ReturnCodes[ReturnCodeEnum.UserNameOkay];
                    ReturnCode invalidCredentials = (ReturnCode)ReturnCodeManager.ReturnCodes[ReturnCodeEnum.InvalidCredentials];

                    exceptionMessage = string.Format("\tExpecting codes {0},{1} or {2} but server replied: {3}", loggedIn.Code, userNameOkay.Code, invalidCredentials.Code, serverReply.Reply);
                    throw new ServerReplyException(ServerReplyException.Type.UnexpectedReply, exceptionMessage, null);
            }

            WriteLog("User authenticated.");
            WriteLog("");
            UserLoggedIn = true;
        }

        /// <summary>
        /// Sets encoding to be used for sending/receiving commands.
        /// </summary>
        /// <param name="encoding">Represents encoding.</param>
        internal void SetEncoding(Encoding encoding)
        {
            // Passed straight to the channel manager. Directory listings are still decoded as
            // ASCII in GetDirectoryListing and ParseFile, whatever encoding is set here.
            _channelManager.SetEncoding(encoding);
        }

        /// <summary>
        /// Sets transfer mode to be used for transferring files.
        /// </summary>
        /// <param name="transferMode">Represents transfer mode.</param>
        internal void SetTrasferMode(TransferModeEnum transferMode)
        {
            WriteLog(string.Format("Setting transfer mode to {0}...", transferMode.ToString()));
            WriteLog("");

            // The mode is recorded before the server answers, so the field holds the requested
            // mode even when the server refuses the command and an exception follows.
            _transferMode = transferMode;

            string typeCode = string.Empty;

            switch (transferMode)
            {
                case DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Enumerations.TransferModeEnum.Binary:
                    typeCode = "I";
                    break;
                case DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Enumerations.TransferModeEnum.Text:
                    typeCode = "A";
                    break;
            }

            Write(string.Format("{0} {1}", CommandManager.GetCmd(CommandEnum.SetTransferModeToASCIIOrBinary), typeCode));

            List<ServerReply> serverReplies = Read();
            if (serverReplies.Count == 0) throw new ChannelException(ChannelException.Type.NoReply);
            ServerReply serverReply = serverReplies[0];

            WriteLog(string.Format("\tServer replied: {0}", serverReply.Reply));
            WriteLog("");

            if (serverReplies[0].Code.Enumeration != ReturnCodeEnum.CommandOkay)
            {
                ReturnCode code = (ReturnCode)ReturnCodeManager.ReturnCodes[ReturnCodeEnum.CommandOkay];
                string exceptionMessage = string.Format("\tExpecting code {0} but server replied: {1}", code.Code, serverReply.Reply);
                throw new ServerReplyException(ServerReplyException.Type.UnexpectedReply, exceptionMessage, null);
            }

            WriteLog("Transfer mode set.");
            WriteLog("");
        }

        /// <summary>
        /// Validates server certificate.
        /// </summary>
        /// <remarks>This method should generally be used as RemoteCertificateValidationCallback in SecureCommunication classes.</remarks>
        /// <param name="sender">Object where sender is executing this callback.</param>
        /// <param name="certificate">Represents a certificate.</param>
        /// <param name="chain">Represents a chain.</param>
        /// <param name="sslPolicyErrors">Represents policy errors.</param>
        /// <returns></returns>
        internal bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // The chain and sslPolicyErrors are not consulted. Acceptance depends only on the
            // Valid value left on the event args by CertificateValidation subscribers, or on the
            // args' initial value when there is none. The result is also stored so that
            // CertificateValid reports the last decision.
            CertificateValidationEventArgs eventArgs = new CertificateValidationEventArgs(certificate);
            if (CertificateValidation != null) CertificateValidation(eventArgs);

            _certValid = eventArgs.Valid;
            return eventArgs.Valid;
        }

        /// <summary>
        /// Gets remote current directory.
        /// </summary>
        /// <returns>Returns a remote current directory.</returns>
        internal string GetCurrentDir()
        {
            // The path is taken from between the first and last double quote of the reply and
            // passed to _currentDir. The returned string is _currentDir's own rendering, not the
            // raw reply text.
            WriteLog("Getting current directory...");
            WriteLog("");

            Write(string.Format("{0}", CommandManager.GetCmd(CommandEnum.PrintWorkingDirectory)));

            List<ServerReply> serverReplies = Read();
            if (serverReplies.Count == 0) throw new ChannelException(ChannelException.Type.NoReply);
            ServerReply serverReply = serverReplies[0];

            WriteLog(string.Format("\tServer replied: {0}", serverReply.Reply));
            WriteLog("");

            if (serverReply.Code.Enumeration == ReturnCodeEnum.PathCreated)
            {
                // For a reply ending in "/app/bin" is current directory, iStart is the index just
                // after the first quote and iEnd is the index of the last quote, so Substring
                // yields /app/bin. With no quotes, iStart is 0 and iEnd is -1, and Substring
                // throws on the negative length.
                int iStart = serverReplies[0].Reply.IndexOf('"') + 1;
                int iEnd = serverReplies[0].Reply.LastIndexOf('"');

                _currentDir.Change(serverReplies[0].Reply.Substring(iStart, iEnd - iStart));
            }
            else
            {
                ReturnCode code = (ReturnCode)ReturnCodeManager.ReturnCodes[ReturnCodeEnum.PathCreated];
                string exceptionMessage = string.Format("\tExpecting code {0} but server replied: {1}", code.Code, serverReply.Reply);
                throw new ServerReplyException(ServerReplyException.Type.UnexpectedReply, exceptionMessage, null);
            }

            WriteLog(string.Format("Current directory is {0}", _currentDir.ToString()));
            WriteLog("");

            return _currentDir.ToString();
        }

        /// <summary>
        /// Gets the remote directory listing.
        /// </summary>
        /// <param name="path">Represents a path.</param>
        /// <returns>Returns a remote directory listing.</returns>
        internal List<IListItem> GetDirectoryListing(string path)
        {
            // The order is fixed: passive mode, then the listing command, a preliminary reply, and
            // only then the data channel. The completion reply is read after the data stream has
            // ended.
            WriteLog(string.Format("Getting directory listing from {0}", path));
            WriteLog("");

            List<IListItem> directoryListing = new List<IListItem>();

            EnterPassiveMode();

            Write(string.Format("{0} {1}", CommandManager.GetCmd(CommandEnum.GetDirectoryListing), path));

            List<ServerReply> serverReplies = Read();
            if (serverReplies.Count == 0) throw new ChannelException(ChannelException.Type.NoReply);
            ServerReply serverReply = serverReplies[0];
            WriteLog(string.Format("\tServer replied: {0}", serverReply.Reply));
            WriteLog("");

            // Check is positive preliminary reply received.
            if (serverReply.Type.Enumeration != ReturnCodeTypeEnum.PositivePreliminaryReply)
            {
                ReturnCodeType type = (ReturnCodeType)ReturnCodeTypeManager.ReturnCodeTypes[ReturnCodeTypeEnum.PositivePreliminaryReply];
                string exceptionMessage = string.Format("\tExpecting type {0} but server replied: {1}", type.Purpose, serverReply.Reply);
                throw new ServerReplyException(ServerReplyException.Type.UnexpectedReply, exceptionMessage, null);
            }

            OpenDataChannel();

            // Listing text is always decoded as ASCII, independent of SetEncoding. Reading stops
            // when Peek reports the end of the data stream.
            StreamReader sr = new StreamReader(_channelManager.GetDataStream(), Encoding.ASCII);

            // Lines are read as ASCII until the server ends the data stream. Every line but a Unix
            // summary line such as "total 12" is passed to the parser.
            while (!(sr.Peek() < 0))
            {
                string line = sr.ReadLine();
                // The whole line must match, so total 48 is skipped, while a bare total with no
                // number is handed to the parser.
                if (System.Text.RegularExpressions.Regex.IsMatch(line, @"^total \d+$")) continue;
                // Each remaining line becomes one entry, kept in the order the server sent it. How
                // a line is read is up to the factory.
                IListItem listItem = ListItemFactory.ParseListLine(line);
                directoryListing.Add(listItem);
                WriteLog(string.Format("\t{0}", line));
            }

            WriteLog("");

            // Read the final respond from the server.
            serverReplies = Read();
            if (serverReplies.Count == 0) throw new ChannelException(ChannelException.Type.NoReply);
            serverReply = serverReplies[0];
            WriteLog(string.Format("\tServer replied: {0}", serverReply.Reply));
            WriteLog("");

            // The data channel is closed whether or not the server confirms the listing.
            if (serverReply.Code.Enumeration == ReturnCodeEnum.FileActionSuccessful) CloseDataChannel();
            else
            {
                CloseDataChannel();
                ReturnCode code = (ReturnCode)ReturnCodeManager.ReturnCodes[ReturnCodeEnum.FileActionSuccessful];
                string exceptionMessage = string.Format("\tExpecting code {0} but server replied: {1}", code.Code, serverReply.Reply);
                throw new ServerReplyException(ServerReplyException.Type.UnexpectedReply, exceptionMessage, null);
            }

            return directoryListing;
        }

        /// <summary>
        /// Creates a remote directory.
        /// </summary>
        /// <param name="dir">Represents a directory.</param>
        internal void CreateDir(string dir)
        {
            // Success requires PathCreated. FileUnavailable is reported as permission denied, and
            // any other code as an unexpected reply. The tracked current directory is not changed.
            WriteLog(string.Format("Creating directory {0}...", dir));
            WriteLog("");

            Write(string.Format("{0} {1}", CommandManager.GetCmd(CommandEnum.MakeDirectory), dir));

            List<ServerReply> serverReplies = Read();
            if (serverReplies.Count == 0) throw new ChannelException(ChannelException.Type.NoReply);
            ServerReply serverReply = serverReplies[0];
            WriteLog(string.Format("\tServer replied: {0}", serverReply.Reply));
            WriteLog("");

            switch (serverReply.Code.Enumeration)
            {
                case ReturnCodeEnum.PathCreated:
                    break;
                case ReturnCodeEnum.FileUnavailable:
                    throw new PermissionException(PermissionException.Type.PermissionDenied);
                default:
                    ReturnCode pathCreatedCode = (ReturnCode)ReturnCodeManager.ReturnCodes[ReturnCodeEnum.PathCreated];
                    ReturnCode fileUnavailableCode = (ReturnCode)ReturnCodeManager.ReturnCodes[ReturnCodeEnum.FileUnavailable];
                    
                    string exceptionMessage = string.Format("\tExpecting codes {0} or {1} but server replied: {2}", pathCreatedCode.Code, fileUnavailableCode.Code, serverReply.Reply);
                    throw new ServerReplyException(ServerReplyException.Type.UnexpectedReply, exceptionMessage, null);
            }

            WriteLog("Directory created.");
            WriteLog("");
        }

        /// <summary>
        /// Remove remote directory.
        /// </summary>
        /// <param name="dir">Represents a directory.</param>
        internal void RemoveDir(string dir)
        {
            // Same pattern as CreateDir, but success is RequestedFileActionOkay. Neither the
            // tracked directory nor the RemoveCompleted event is touched.
            WriteLog(string.Format("Removing directory {0}...", dir));
            WriteLog("");

            Write(string.Format("{0} {1}", CommandManager.GetCmd(CommandEnum.RemoveDirectory), dir));

            List<ServerReply> serverReplies = Read();
            if (serverReplies.Count == 0) throw new ChannelException(ChannelException.Type.NoReply);
            ServerReply serverReply = serverReplies[0];
            WriteLog(string.Format("\tServer replied: {0}", serverReply.Reply));
            WriteLog("");

            switch (serverReply.Code.Enumeration)
            {
                case ReturnCodeEnum.RequestedFileActionOkay:
                    break;
                case ReturnCodeEnum.FileUnavailable:
                    throw new PermissionException(PermissionException.Type.PermissionDenied);
                default:
                    ReturnCode okayCode = (ReturnCode)ReturnCodeManager.ReturnCodes[ReturnCodeEnum.RequestedFileActionOkay];
                    ReturnCode fileUnavailableCode = (ReturnCode)ReturnCodeManager.ReturnCodes[ReturnCodeEnum.FileUnavailable];
                    
                    string exceptionMessage = string.Format("\tExpecting codes {0} or {1} but server replied: {2}", okayCode.Code, fileUnavailableCode.Code, serverReply.Reply);
                    throw new ServerReplyException(ServerReplyException.Type.UnexpectedReply, exceptionMessage, null);
            }

            WriteLog("Directory removed.");
            WriteLog("");
        }

        /// <summary>
        /// Changes remote directory.
        /// </summary>
        /// <param name="path">Represents a path where to change directory.</param>
        internal void Cd(string path)
        {
            // _currentDir changes only after an accepted reply, so a refused change keeps the
            // previously tracked path and throws.
            WriteLog(string.Format("Changing directory to {0}...", path));
            WriteLog("");

            Write(string.Format("{0} {1}", CommandManager.GetCmd(CommandEnum.ChangeWorkingDirectory), path));

            List<ServerReply> serverReplies = Read();
            if (serverReplies.Count == 0) throw new ChannelException(ChannelException.Type.NoReply);
            ServerReply serverReply = serverReplies[0];
            WriteLog(string.Format("\tServer replied: {0}", serverReply.Reply));
            WriteLog("");

            // Don't need to check is the returned type correct because for usual ReturnCodeEnum.RequestedFileActionOkay 
            // reply returned by conversion is used ReturnCodeEnum.PositiveCompletionReply.

            switch (serverReply.Code.Enumeration)
            {
                case ReturnCodeEnum.RequestedFileActionOkay:
                    
                    // A reply containing a slash and quotes is taken to carry the new path in the
                    // quotes. Otherwise, the requested path is applied to the tracked directory as
                    // given.
                    if (serverReply.Reply.Contains("/") && serverReply.Reply.Contains("\""))
                    {
                        int iStart = serverReply.Reply.IndexOf('"') + 1;
                        int iEnd = serverReply.Reply.LastIndexOf('"');

                        _currentDir.Change(serverReply.Reply.Substring(iStart, iEnd - iStart));
                    }
                    else
                    {
                        // The requested path is applied to _currentDir as given, whether absolute
                        // or relative. How the two combine is decided by ServerPath.
                        _currentDir.Change(path);
                    }

                    break;
                default:
                    ReturnCode code = (ReturnCode)ReturnCodeManager.ReturnCodes[ReturnCodeEnum.RequestedFileActionOkay];
                    string exceptionMessage = string.Format("\tExpecting code {0} but server replied: {1}", code.Code, serverReply.Reply);
                    throw new ServerReplyException(ServerReplyException.Type.UnexpectedReply, exceptionMessage, null);
            }

            WriteLog("Directory changed.");
            WriteLog("");
        }

        /// <summary>
        /// Changes remote directory to parent directory.
        /// </summary>
        internal void CdUp()
        {
            // Any positive completion reply is accepted here, unlike Cd, which requires one
            // specific code.
            WriteLog("Changing to parent directory...");
            WriteLog("");

            Write(string.Format("{0}", CommandManager.GetCmd(CommandEnum.ChangeToParentDirectory)));

            List<ServerReply> serverReplies = Read();
            if (serverReplies.Count == 0) throw new ChannelException(ChannelException.Type.NoReply);
            ServerReply serverReply = serverReplies[0];

            WriteLog(string.Format("\tServer replied: {0}", serverReply.Reply));
            WriteLog("");

            // Check is positive completion reply received.
            if (serverReply.Type.Enumeration != ReturnCodeTypeEnum.PositiveCompletionReply)
            {
                ReturnCodeType type = (ReturnCodeType)ReturnCodeTypeManager.ReturnCodeTypes[ReturnCodeTypeEnum.PositivePreliminaryReply];
                string exceptionMessage = string.Format("\tExpecting type {0} but server replied: {1}", type.Purpose, serverReply.Reply);
                throw new ServerReplyException(ServerReplyException.Type.UnexpectedReply, exceptionMessage, null);
            }

            // A reply containing a slash is taken to quote the new path. Otherwise the parent step
            // is applied to the tracked path locally by passing "..".
            if (serverReply.Reply.Contains("/"))
            {
                int iStart = serverReply.Reply.IndexOf('"') + 1;
                int iEnd = serverReply.Reply.LastIndexOf('"');

                _currentDir.Change(serverReply.Reply.Substring(iStart, iEnd - iStart));
            }
            else
            {
                _currentDir.Change("..");
            }

            WriteLog("Changed to parent directory.");
            WriteLog("");
        }

        /// <summary>
        /// Renames remote file/directory.
        /// </summary>
        /// <param name="from">Represents the file's name to be renamed.</param>
        /// <param name="to">Represents the file's new name.</param>
        internal void Rename(string from, string to)
        {
            // A two-step exchange. The first command must get FileActionPending before the second
            // one names the target, and the second must get RequestedFileActionOkay. If the first
            // is refused, the second is never sent.
            WriteLog(string.Format("Renaming {0} to {1}...", from, to));
            WriteLog("");

            Write(string.Format("{0} {1}", CommandManager.GetCmd(CommandEnum.RenameFrom), from));

            // Read the server reply.
            List<ServerReply> serverReplies = Read();
            if (serverReplies.Count == 0) throw new ChannelException(ChannelException.Type.NoReply);
            ServerReply serverReply = serverReplies[0];
            WriteLog(string.Format("\tServer replied: {0}", serverReply.Reply));
            WriteLog("");

            if (serverReply.Code.Enumeration != ReturnCodeEnum.FileActionPending)
            {
                ReturnCode code = (ReturnCode)ReturnCodeManager.ReturnCodes[ReturnCodeEnum.FileActionPending];
                string exceptionMessage = string.Format("\tExpecting code {0} but server replied: {1}", code.Code, serverReply.Reply);
                throw new ServerReplyException(ServerReplyException.Type.UnexpectedReply, exceptionMessage, null);
            }

            // Rename from -> to
            Write(string.Format("{0} {1}", CommandManager.GetCmd(CommandEnum.RenameTo), to));

            // Read the server reply.
            serverReplies = Read();
            if (serverReplies.Count == 0) throw new ChannelException(ChannelException.Type.NoReply);
            serverReply = serverReplies[0];
            WriteLog(string.Format("\tServer replied: {0}", serverReply.Reply));
            WriteLog("");

            if (serverReply.Code.Enumeration != ReturnCodeEnum.RequestedFileActionOkay)
            {
                ReturnCode code = (ReturnCode)ReturnCodeManager.ReturnCodes[ReturnCodeEnum.RequestedFileActionOkay];
                string exceptionMessage = string.Format("\tExpecting code {0} but server replied: {1}", code.Code, serverReply.Reply);
                throw new ServerReplyException(ServerReplyException.Type.UnexpectedReply, exceptionMessage, null);
            }

            WriteLog("Rename ready.");
            WriteLog("");
        }

        /// <summary>
        /// Parses remote file/directory.
        /// </summary>
        /// <param name="remoteFilename">Represents the remote file's name.</param>
        internal IListItem ParseFile(string remoteFilename)
        {
            // Runs the listing command on a single name to learn its details, mainly the size that
            // ReadFile needs. Each line read replaces the previous result, so the last line wins.
            // null is returned when the data stream is empty.
            WriteLog(string.Format("Parsing file {0}...", remoteFilename));
            WriteLog("");

            string fileDetails = string.Empty;
            IListItem listItem = null;

            EnterPassiveMode();

            Write(string.Format("{0} {1}", CommandManager.GetCmd(CommandEnum.GetDirectoryListing), remoteFilename));

            List<ServerReply> serverReplies = Read();
            if (serverReplies.Count == 0) throw new ChannelException(ChannelException.Type.NoReply);
            ServerReply serverReply = serverReplies[0];
            WriteLog(string.Format("\tServer replied: {0}", serverReply.Reply));
            WriteLog("");

            // Check is positive preliminary reply received.
            if (serverReply.Type.Enumeration != ReturnCodeTypeEnum.PositivePreliminaryReply)
            {
                ReturnCodeType type = (ReturnCodeType)ReturnCodeTypeManager.ReturnCodeTypes[ReturnCodeTypeEnum.PositivePreliminaryReply];
                string exceptionMessage = string.Format("\tExpecting type {0} but server replied: {1}", type.Purpose, serverReply.Reply);
                throw new ServerReplyException(ServerReplyException.Type.UnexpectedReply, exceptionMessage, null);
            }

            OpenDataChannel();

            StreamReader sr = new StreamReader(_channelManager.GetDataStream(), Encoding.ASCII);

            while (!(sr.Peek() < 0))
            {
                fileDetails = sr.ReadLine();
                listItem = ListItemFactory.ParseListLine(fileDetails);
            }

            // Read the final respond from the server.
            serverReplies = Read();
            if (serverReplies.Count == 0) throw new ChannelException(ChannelException.Type.NoReply);
            serverReply = serverReplies[0];
            WriteLog(string.Format("\tServer replied: {0}", serverReply.Reply));
            WriteLog("");

            if (serverReply.Code.Enumeration == ReturnCodeEnum.FileActionSuccessful) CloseDataChannel();
            else
            {
                ReturnCode code = (ReturnCode)ReturnCodeManager.ReturnCodes[ReturnCodeEnum.FileActionSuccessful];
                string exceptionMessage = string.Format("\tExpecting code {0} but server replied: {1}", code.Code, serverReply.Reply);
                throw new ServerReplyException(ServerReplyException.Type.UnexpectedReply, exceptionMessage, null);
            }

            WriteLog("File parsed.");
            WriteLog("");

            return listItem;
        }

        /// <summary>
        /// Transfer (read) remote file to local file system.
        /// </summary>
        /// <param name="remoteFilePath">Represents remote file name.</param>
        /// <param name="localFilePath">Represents local file path.</param>
        /// <param name="localFile">Represents a local file stream.</param>
        internal void ReadFile(string remoteFilePath, string localFilePath, Stream localFile)
        {
            // Uses two data connections in sequence. ParseFile runs a complete listing exchange to
            // get the size, then a fresh passive mode comes before the retrieve command.
            WriteLog("Reading file ...");
            WriteLog("");

            // Only the file name part is sent, so the server looks for the file in its current
            // directory, not at the full remote path. remoteFilePath itself is used only in
            // events.
            string remoteFilename = Path.GetFileName(remoteFilePath);

            // The parsed item must not be null, because its Size sets the buffer length and the
            // progress totals below.
            IListItem listItem = ParseFile(remoteFilename);

            EnterPassiveMode();

            Write(string.Format("{0} {1}", CommandManager.GetCmd(CommandEnum.TransferCopyOfFile), remoteFilename));

            List<ServerReply> serverReplies = Read();
            if (serverReplies.Count == 0) throw new ChannelException(ChannelException.Type.NoReply);
            ServerReply serverReply = serverReplies[0];

            WriteLog(string.Format("\tServer replied: {0}", serverReply.Reply));
            WriteLog("");

            // Check is positive preliminary reply received.
            if (serverReply.Type.Enumeration != ReturnCodeTypeEnum.PositivePreliminaryReply)
            {
                // The data channel is closed before the refusal becomes an exception.
                // FileUnavailable maps to FileNotFound, ServiceNotAvailable to a closed
                // connection, and anything else to a generic transfer failure.
                CloseDataChannel();

                switch (serverReply.Code.Enumeration)
                {
                    case ReturnCodeEnum.FileUnavailable:
                        throw new TransferException(TransferException.Type.FileNotFound);
                    case ReturnCodeEnum.ServiceNotAvailable:
                        throw new ConnectionException(ConnectionException.Type.Closed);
                    default:
                       throw new TransferException(TransferException.Type.Failed);
                }
            }

            OpenDataChannel();

            int progress = 0;
            Stream dataStream = _channelManager.GetDataStream();
            // The buffer is about one percent of the file, rounded up to a multiple of 512 and
            // kept between 512 and 16384 bytes. For Size 1,000,000: 1,000,000/100/512 is 19.53,
            // the ceiling is 20, and 20*512 gives 10240. Size 0 gives 512. Size 10,000,000 gives
            // 100352, which is capped at 16384.
            int bufferLenght = (int)Math.Max(512, Math.Min(16 * 1024, 512 * Math.Ceiling(listItem.Size / 100.0 / 512.0)));
            byte[] buffer = new byte[bufferLenght];

            int readLength;

            do
            {
                // Reads until the data stream returns 0. The last pass writes zero bytes to the
                // local stream, which changes nothing.
                readLength = dataStream.Read(buffer, 0, buffer.Length);
                localFile.Write(buffer, 0, readLength);
                progress += readLength;

                // With Size 0 the real length is unknown. Each chunk reports a total of twice the
                // bytes so far, a steady 50 percent, and the final empty read reports progress
                // equal to total, 100 percent, but only if any data arrived. An empty file raises
                // no progress event at all.
                if (listItem.Size == 0)
                {
                    if (readLength > 0) OnProgress(remoteFilePath, localFilePath, FileOperation.Read, progress, 2 * progress);
                    else if (readLength == 0 && progress > 0) OnProgress(remoteFilePath, localFilePath, FileOperation.Read, progress, progress);
                }
                else
                {
                    // With a listed size, each chunk reports the bytes so far against that size.
                    // The final empty read raises no event.
                    if (readLength > 0) OnProgress(remoteFilePath, localFilePath, FileOperation.Read, progress, listItem.Size);
                }
            } while (readLength > 0);

            // The caller's stream is closed here once the data has arrived, so the caller cannot
            // keep using it afterwards. The data channel is closed before the final reply is read.
            localFile.Close();
            CloseDataChannel();

            // Read the final respond from the server.
            serverReplies = Read();
            if (serverReplies.Count == 0) throw new ChannelException(ChannelException.Type.NoReply);
            serverReply = serverReplies[0];
            WriteLog(string.Format("\tServer replied: {0}", serverReply.Reply));
            WriteLog("");

            if (serverReply.Code.Enumeration != ReturnCodeEnum.FileActionSuccessful)
            {
                ReturnCode code = (ReturnCode)ReturnCodeManager.ReturnCodes[ReturnCodeEnum.FileActionSuccessful];
                string exceptionMessage = string.Format("\tExpecting code {0} but server replied: {1}", code.Code, serverReply.Reply);
                throw new ServerReplyException(ServerReplyException.Type.UnexpectedReply, exceptionMessage, null);
            }

            OnCompleted(remoteFilePath, localFilePath, FileOperation.Read);

            WriteLog("Read ready.");
            WriteLog("");
        }

        /// <summary>
        /// Transfer (write) local file to remote file system.
        /// </summary>
        /// <param name="remoteFilePath">Represents remote file path.</param>
        /// <param name="localFilePath">Represents local file name.</param>
        /// <param name="localFile">Represents a local file stream.</param>
        internal void WriteFile(string remoteFilePath, string localFilePath, Stream localFile)
        {
            WriteLog("Writing file ...");
            WriteLog("");

            // Mirrors ReadFile without a size lookup. Only the file name of remoteFilePath is
            // sent, so the upload lands in the server's current directory.
            EnterPassiveMode();

            Write(string.Format("{0} {1}", CommandManager.GetCmd(CommandEnum.AcceptAndStoreDataAsFile), Path.GetFileName(remoteFilePath)));

            List<ServerReply> serverReplies = Read();
            if (serverReplies.Count == 0) throw new ChannelException(ChannelException.Type.NoReply);
            ServerReply serverReply = serverReplies[0];

            WriteLog(string.Format("\tServer replied: {0}", serverReply.Reply));
            WriteLog("");

            // Check is positive preliminary reply received.
            if (serverReply.Type.Enumeration != ReturnCodeTypeEnum.PositivePreliminaryReply)
            {
                CloseDataChannel();

                switch (serverReplies[0].Code.Enumeration)
                {
                    case ReturnCodeEnum.FileUnavailable:
                        throw new TransferException(TransferException.Type.FileNotFound);
                    case ReturnCodeEnum.ServiceNotAvailable:
                        throw new ConnectionException(ConnectionException.Type.Closed);
                    default:
                        throw new TransferException(TransferException.Type.Failed);
                }
            }

            OpenDataChannel();

            int progress = 0;
            Stream dataStream = _channelManager.GetDataStream();
            // Fixed 512-byte chunks. Each pass writes exactly what was read, including a final
            // zero-byte write, and raises progress for every pass, the empty last one included.
            byte[] buffer = new byte[512];
            int bytesRead;

            do
            {
                bytesRead = localFile.Read(buffer, 0, buffer.Length);
                dataStream.Write(buffer, 0, bytesRead);
                progress += bytesRead;
                // The total is localFile.Length, so the stream must support Length. The value is
                // cast to int before it reaches the long parameter.
                OnProgress(localFilePath, remoteFilePath, FileOperation.Write, progress, (int)localFile.Length);
            } while (bytesRead > 0);

            WriteLog(string.Format("\tLocal file {0} uploaded to remote location {1}", localFilePath, remoteFilePath));
            WriteLog("");

            // Closing the data channel marks the end of the upload for the server, so the final
            // reply is read only after this. Unlike ReadFile, the local stream is left open for
            // the caller.
            CloseDataChannel();
            
            // Read the final respond from the server.
            serverReplies = Read();
            if (serverReplies.Count == 0) throw new ChannelException(ChannelException.Type.NoReply);
            serverReply = serverReplies[0];
            WriteLog(string.Format("\tServer replied: {0}", serverReply.Reply));
            WriteLog("");

            if (serverReply.Code.Enumeration != ReturnCodeEnum.FileActionSuccessful)
            {
                ReturnCode code = (ReturnCode)ReturnCodeManager.ReturnCodes[ReturnCodeEnum.FileActionSuccessful];
                string exceptionMessage = string.Format("\tExpecting code {0} but server replied: {1}", code.Code, serverReply.Reply);
                throw new ServerReplyException(ServerReplyException.Type.UnexpectedReply, exceptionMessage, null);
            }

            OnCompleted(localFilePath, remoteFilePath, FileOperation.Write);

            WriteLog("Write ready.");
            WriteLog("");
        }

        /// <summary>
        /// Remove remote file.
        /// </summary>
        /// <param name="remoteFilePath">Represents a remote file path.</param>
        internal void RemoveFile(string remoteFilePath)
        {
            // As in WriteFile, only the file name is sent. On success, RemoveCompleted carries the
            // full path the caller gave.
            WriteLog(string.Format("Removing file {0}...", remoteFilePath));
            WriteLog("");

            Write(string.Format("{0} {1}", CommandManager.GetCmd(CommandEnum.DeleteFile), Path.GetFileName(remoteFilePath)));

            List<ServerReply> serverReplies = Read();
            if (serverReplies.Count == 0) throw new ChannelException(ChannelException.Type.NoReply);
            ServerReply serverReply = serverReplies[0];
            WriteLog(string.Format("\tServer replied: {0}", serverReply.Reply));
            WriteLog("");

            switch (serverReply.Code.Enumeration)
            {
                case ReturnCodeEnum.RequestedFileActionOkay:
                    OnRemoveCompleted(remoteFilePath);
                    break;
                case ReturnCodeEnum.FileUnavailable:
                    throw new PermissionException(PermissionException.Type.PermissionDenied);
                default:
                    ReturnCode okayCode = (ReturnCode)ReturnCodeManager.ReturnCodes[ReturnCodeEnum.RequestedFileActionOkay];
                    ReturnCode fileUnavailableCode = (ReturnCode)ReturnCodeManager.ReturnCodes[ReturnCodeEnum.FileUnavailable];
                    
                    string exceptionMessage = string.Format("\tExpecting codes {0} or {1} but server replied: {2}", okayCode.Code, fileUnavailableCode.Code, serverReply.Reply);
                    throw new ServerReplyException(ServerReplyException.Type.UnexpectedReply, exceptionMessage, null);
            }

            WriteLog("File removed.");
            WriteLog("");
        }

        /// <summary>
        /// Aborts active file transfer.
        /// </summary>
        internal void AbortActiveFileTransfer()
        {
            // Sent as an ordinary command, so Write still refuses it while earlier replies are
            // unread. Success requires FileActionSuccessful.
            WriteLog("Aborting active file transfer...");
            WriteLog("");

            Write(string.Format("{0}", CommandManager.GetCmd(CommandEnum.AbortActiveFileTransfer)));

            List<ServerReply> serverReplies = Read();
            if (serverReplies.Count == 0) throw new ChannelException(ChannelException.Type.NoReply);
            ServerReply serverReply = serverReplies[0];

            WriteLog(string.Format("\tServer replied: {0}", serverReply.Reply));
            WriteLog("");

            if (serverReply.Code.Enumeration != ReturnCodeEnum.FileActionSuccessful)
            {
                ReturnCode code = (ReturnCode)ReturnCodeManager.ReturnCodes[ReturnCodeEnum.FileActionSuccessful];

                string exceptionMessage = string.Format("\tExpecting code {0} but server replied: {1}", code.Code, serverReply.Reply);
                throw new ServerReplyException(ServerReplyException.Type.UnexpectedReply, exceptionMessage, null);
            }

            WriteLog("Active file transfer aborted.");
            WriteLog("");
        }

        /// <summary>
        /// Gets log.
        /// </summary>
        /// <returns>Returns log.</returns>
        internal string GetLog()
        {
            // Returns a snapshot string. Later log entries do not change it.
            return _log.ToString();
        }

        /// <summary>
        /// Clears log text.
        /// </summary>
        internal void ClearLog()
        {
            // Replaces the builder instead of emptying it, so strings already returned by GetLog
            // are unaffected.
            _log = new StringBuilder();
        }

        /// <summary>
        /// Gets server supported features.
        /// </summary>
        internal void GetFeatures()
        {
            // The channel manager fetches and keeps the feature list, which is where the
            // HasFeature checks in ExecuteSecurityDataExchange look. This method only logs it. A
            // null list is logged as failed or unsupported and does not throw.
            WriteLog("Getting features...");
            WriteLog("");

            _channelManager.GetFeatures();

            if (_channelManager.Features != null)
            {
                foreach (string feature in _channelManager.Features)
                {
                    WriteLog(string.Format("\t{0}", feature));
                }
            }
            else
            {
                WriteLog("Either failed to get features or server does not support FEAT command.");
            }
            WriteLog("");
        }

        /// <summary>
        /// Gets remote system type.
        /// </summary>
        internal void GetSystemType()
        {
            WriteLog("Getting system type...");
            WriteLog("");

            // Informational only: any reply code is accepted, and only a SystemType reply adds a
            // line naming the system. An empty reply list still throws NoReply.
            Write(string.Format("{0}", CommandManager.GetCmd(CommandEnum.GetSystemType)));

            List<ServerReply> serverReplies = Read();
            if (serverReplies.Count == 0) throw new ChannelException(ChannelException.Type.NoReply);
            ServerReply serverReply = serverReplies[0];

            WriteLog(string.Format("\tServer replied: {0}", serverReply.Reply));
            WriteLog("");

            if (serverReply.Code.Enumeration == ReturnCodeEnum.SystemType)
            {
                WriteLog(string.Format("System type is {0}", serverReplies[0].Reply));
            }

            WriteLog("");
        }

        #endregion Public methods


        #region Properties

        /// <summary>
        /// Indicates is connection line to the server open.
        /// </summary>
        public bool Online
        {
            get
            {
                // Reflects the channel manager's state alone. UserLoggedIn is tracked separately,
                // so the two can differ, for example after Dispose.
                return _channelManager.Online;
            }
        }

        /// <summary>
        /// Gets waiting server replies.
        /// </summary>
        public string ServerRepliesWaiting
        {
            get
            {
                // Reading this property has side effects. When a reply is available it calls Read,
                // which takes the replies from the channel manager, so an immediate second read
                // returns an empty string. Write depends on this for its stale-reply check. It
                // returns an empty string when nothing is waiting.
                if (_channelManager != null)
                {
                    StringBuilder sb = new StringBuilder();

                    // Wait and then get all waiting server replies..
                    if (_channelManager.ServerReplyAvailable)
                    {
                        // WaitServerReply returns at once here because a reply is already
                        // available, so no timeout delay is added.
                        List<ServerReply> waitingReplies = Read();

                        foreach (ServerReply reply in waitingReplies)
                        {
                            sb.AppendLine(reply.Reply);
                        }
                    }

                    return sb.ToString();
                }
                else throw new NullReferenceException("Unable to check is there server reply waiting because ChannelManager object is null!");
            }
        }

        /// <summary>
        /// Gets/sets is last received certificate valid.
        /// </summary>
        public bool? CertificateValid
        {
            // Written by ValidateServerCertificate on every check. It stays null until the first
            // certificate is seen and can be reset by callers through the setter.
            get { return _certValid; }
            set { _certValid = value; }
        }

        /// <summary>
        /// Gets server mode.
        /// </summary>
        public ServerMode Server
        {
            get
            {
                // Unknown until Open has read the server greeting. Afterwards it decides which
                // startup steps Open runs.
                return _serverMode;
            }
        }

        #endregion Properties


        #region Events

        #region Events delegates and wrappers

        /// <summary>
        /// Represents a certificate validation event.
        /// </summary>
        /// <param name="eventArgs">Event arguments.</param>
        internal delegate void InternalCertValidate(CertificateValidationEventArgs eventArgs);
        /// <summary>
        /// Subscribers decide certificate acceptance by setting Valid on the args. Every subscriber
        /// receives the same args object, so the last one to set it decides.
        /// </summary>
        internal event InternalCertValidate CertificateValidation;

        /// <summary>
        /// Represents a progress event.
        /// </summary>
        /// <param name="source">Represents a source file or directory.</param>
        /// <param name="destination">Represents a destination file or directory.</param>
        /// <param name="operation">Represents operation.</param>
        /// <param name="progress">Represents a progress.</param>
        /// <param name="total">Represents a source file size in bytes.</param>
        internal delegate void InternalProgress(string source, string destination, FileOperation operation, int progress, long total);
        /// <summary>
        /// Raised synchronously between chunk reads and writes, so a slow handler slows the
        /// transfer itself.
        /// </summary>
        internal event InternalProgress Progress;

        /// <summary>
        /// Represents a completed file operation event.
        /// </summary>
        /// <param name="source">Represents a source file or directory.</param>
        /// <param name="destination">Represents a destination file or directory.</param>
        /// <param name="operation">Represents operation.</param>
        internal delegate void InternalCompleted(string source, string destination, FileOperation operation);
        /// <summary>
        /// Raised by ReadFile and WriteFile with source and destination in transfer direction:
        /// remote to local for reads, local to remote for writes.
        /// </summary>
        internal event InternalCompleted Completed;

        /// <summary>
        /// Represents a completed file/path delete event.
        /// </summary>
        /// <param name="target">Represents a deleted file/path.</param>
        internal delegate void InternalRemoveCompleted(string target);
        /// <summary>
        /// Carries the path as passed to RemoveFile, not the bare file name sent to the server.
        /// </summary>
        internal event InternalRemoveCompleted RemoveCompleted;

        #endregion Events delegates and wrappers

        #endregion Events


        #region Cleanup

        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            // Does not call Close, so UserLoggedIn is not reset here. Releasing the channels is
            // left to the channel manager's own Dispose.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~Connection()
        {
            // Passes false, so nothing is released from the finalizer, since the channel manager
            // is a managed object.
            Dispose(false);
        }

        /// <summary>
        /// Dispose(bool disposing) executes in two distinct scenarios.
        /// If disposing == true, the method has been called directly
        /// or indirectly by a user's code. Managed and unmanaged resources
        /// can be disposed.
        /// If disposing == false, the method has been called by the
        /// runtime from inside the finalizer and you should not reference
        /// other objects. Only unmanaged resources can be disposed.
        /// </summary>
        /// <param name="disposing">Represents disposing.</param>
        protected void Dispose(bool disposing)
        {
            // Only the explicit Dispose path disposes the channel manager. The null check covers a
            // manager that was never created.
            if (disposing)
            {
                if (_channelManager != null)
                {
                    _channelManager.Dispose();
                }
            }
        }

        #endregion Cleanup
    }
}
