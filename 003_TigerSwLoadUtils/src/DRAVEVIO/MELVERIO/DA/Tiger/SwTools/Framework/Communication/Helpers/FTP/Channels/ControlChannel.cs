/*
 * Holds the FTP control connection to the host named in the settings. It opens an IPv4 TCP
 * connection, sends CRLF-terminated commands and parses the server's text into ServerReply
 * objects. Open must run before any other call. Secure then replaces the plain network stream with
 * an SslStream, so everything written or read afterwards goes over TLS. Write and Read take a
 * shared lock, while GetFeatures and Close write through WriteToStream directly and then call
 * Read. Close sends the disconnect command and disposes the connection only when the server
 * answers with the closing code.
 */
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Settings;
using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Collections.Generic;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Exceptions;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Managers;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Enumerations;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Channels
{
    internal class ControlChannel : Channel, IDisposable
    {
        #region Private

        /// <summary>
        /// Used both to encode commands and to decode replies; SetEncoding can swap it at any time,
        /// which affects the next write or read.
        /// </summary>
        private Encoding _encoding;
        private FTPSettings _settings = null;
        private TcpClient _client = null;
        private Stream _stream = null;
        private List<string> _features = null;
        /// <summary>
        /// Makes each single Write or Read run whole; a Write followed by its Read is not one
        /// locked unit.
        /// </summary>
        private object _streamLock = null;
        /// <summary>
        /// Zero means no override was set, and Open then uses the control port from the settings.
        /// </summary>
        private int _portNumber = 0; 

        #endregion Private

        #region Internal

        #region Constructors

        internal ControlChannel(FTPSettings settings)
        {
            _settings = settings;
            _streamLock = new object();
            // Applies to outgoing commands and to the replies decoded in ReadFromStream.
            _encoding = Encoding.ASCII;
        }

        /// <summary>
        /// The finalizer passes false, so it releases nothing; the client and stream are closed
        /// only through Dispose().
        /// </summary>
        ~ControlChannel()
        {
            Dispose(false); 
        }

        #endregion Constructors

        #region Methods

        #region Internal

        private void OpenChannel(int port)
        {
            _client = new TcpClient(System.Net.Sockets.AddressFamily.InterNetwork);
            _client.ReceiveTimeout = _settings.Timeout;
            _client.SendTimeout = _settings.Timeout;

            // Host must be a literal IPv4 address: IPAddress.Parse throws on a host name, and that
            // throw happens outside the try below.
            System.Net.IPEndPoint address = new System.Net.IPEndPoint(System.Net.IPAddress.Parse(_settings.Host), port);

            try
            {
                _client.Connect(address);
            }
            catch (Exception ex)
            {
                // The failed client is closed and nulled so Online reports false and Close returns
                // early; the new IOException keeps only the original message, not the inner
                // exception.
                _client.Close();
                _client = null;
                throw new IOException(string.Format("Couldn't connect to remote server! Exception message: {0}", ex.Message));
            }

            _stream = _client.GetStream();            
        }

        private void WriteToStream(string command)
        {
            // Every command gets its CRLF terminator here, so callers pass the bare command text.
            byte[] buffer = _encoding.GetBytes((command + "\r\n").ToCharArray());

            if (_stream.CanWrite)
            {
                _stream.Write(buffer, 0, buffer.Length);
            }
            else
                throw new Exception(string.Format("Cannot write to stream!"));
        }

        /// <summary>
        /// A line counts as a reply line when its first three characters parse as an int, e.g. "220
        /// Ready" or "211-Features"; int.TryParse also accepts leading whitespace or a sign.
        /// </summary>
        private bool IsFTPResponse(string receivedMessage)
        {
            if (receivedMessage.Length < 3)
                return false;

            string numberCode = receivedMessage.Substring(0, 3);
            int result;

            return int.TryParse(numberCode, out result);
        }

        private List<ServerReply> ReadFromStream()
        {
            List<ServerReply> replies = new List<ServerReply>();
            int length = 0;

            // One read fills at most the socket's receive buffer size; longer replies are gathered
            // by the loop below.
            byte[] buffer = new byte[_client.ReceiveBufferSize];
            length = _stream.Read(buffer, 0, buffer.Length);

            // Read the buffer in a string
            string serverResponseString = _encoding.GetString(buffer, 0, length);
            // A reply may arrive in several segments: reading goes on until the last line is
            // complete and is a final "NNN text" line, or the server closes the connection.
            while (length > 0 && !IsFinalLine(serverResponseString))
            {
                length = _stream.Read(buffer, 0, buffer.Length);
                serverResponseString += _encoding.GetString(buffer, 0, length);
            }
            string[] lines = serverResponseString.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            ServerReply reply = null;

            foreach (string line in lines)
            {
                // The first line always opens a reply, and every later numeric line opens the next
                // one; non-numeric lines are appended to the current reply. For "211-Features", "
                // MDTM", "211 End" this yields two replies, the first holding " MDTM" in
                // AdditionalValues.
                if (reply == null || IsFTPResponse(line))
                {
                    if (reply != null)
                    {
                        replies.Add(reply);
                    }

                    reply = new ServerReply(line.TrimEnd());
                }
                else
                {
                    reply.AdditionalValues.Add(line.TrimEnd());
                }
            }
            
            // Nothing was read when the server closed the connection; no reply is added then.
            if (reply != null)
                replies.Add(reply);    

            return replies;
        }

        private bool IsFinalLine(string received)
        {
            // Example: "211-Features\r\n MDTM\r\n211 End\r\n" splits on LF into four parts, the
            // last empty, so the line checked is "211 End\r"; its fourth character is a space, so
            // reading stops. For "211-Features\r\n" the checked line has '-' at index 3, so
            // reading continues. A line is exactly three characters only when the server ends it
            // with a bare LF.
            string[] lines = received.Split('\n');
            string line = lines.Length > 1 ? lines[lines.Length - 2] : string.Empty;

            return received.EndsWith("\n") && IsFTPResponse(line) && (line.Length == 3 || line[3] != '-');
        }

        #endregion Internal

        #region Protected

        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_client != null)
                {
                    if (_client.Connected)
                    {
                        if (_client.Client != null &&
                            _client.Client.Connected)
                        {
                            // Shuts the socket down, then polls once a second until it reports
                            // disconnected, before closing the stream and the client.
                            _client.Client.Disconnect(false);

                            do
                            {
                                System.Threading.Thread.Sleep(1000);
                            }
                            while (_client.Client.Connected);
                        }
                    }

                    // This may be the SslStream set by Secure. It is closed before the client, also
                    // when the connection has already dropped.
                    if (_stream != null)
                    {
                        _stream.Close();
                        _stream = null;
                    }

                    _client.Close();
                    _client = null;
                }
            }
        }

        #endregion Protected

        #endregion Methods        

        #region Internal

        internal void GetFeatures()
        {
            WriteToStream(CommandManager.GetCmd(CommandEnum.GetFeatures));

            List<ServerReply> replies = Read();

            if (replies.Count == 0)
                throw new ChannelException(ChannelException.Type.NoReply);            

            // Any other first code leaves _features null, so FeaturesAvailable stays false and
            // HasFeature still throws.
            if (replies[0].Code.Enumeration != ReturnCodeEnum.SystemStatus)
                return;

            _features = new List<string>();
            _features.AddRange(replies[0].AdditionalValues.ToArray());
        }

        /// <summary>
        /// Matching is case-sensitive and by prefix, so "REST" also matches a line "REST STREAM".
        /// </summary>
        internal bool HasFeature(string feature)
        {
            if (_features == null)
                throw new Exception("Call GetFeatures -method first!");

            if (_features.Count == 0)
                return false;

            foreach (string value in _features)
            {
                // Prefix match against each line without the leading space FEAT lines carry.
                if (value.TrimStart().StartsWith(feature))
                    return true;
            }

            return false;
        }

        internal void Write(string command)
        {
            lock (_streamLock)
            {
                WriteToStream(command);
            }
        }

        internal List<ServerReply> Read()
        {
            lock (_streamLock)
            {
                return ReadFromStream();
            }
        }

        internal void SetEncoding(Encoding encoding)
        {
            _encoding = encoding;
        }         

        #region Properties

        internal bool FeaturesAvailable
        {
            get { return _features != null; }
        }

        internal bool ServerReplyAvailable
        {
            get 
            {
                // Available counts raw bytes waiting in the socket; after Secure those are TLS
                // bytes, not decoded reply text.
                if (_client != null)
                    return _client.Available > 0; 
                else
                    throw new NullReferenceException("Unable to check if there's server reply available because TCP client is null!");
            }
        }

        internal List<string> Features 
        {
            get { return _features; }
        }

        #endregion Properties

        #region Overrides

        internal override void Open()
        {
            if (_portNumber != 0)
                OpenChannel(_portNumber);
            else
                OpenChannel(_settings.ControlPortNumber);
        }

        internal override void Secure(RemoteCertificateValidationCallback callback)
        {
            // Wraps the client's network stream rather than _stream, with leaveInnerStreamOpen
            // false so closing the SslStream also closes it. The host string is the target name
            // for authentication, and the callback decides whether the server certificate is
            // accepted.
            SslStream stream = new SslStream(_client.GetStream(), false, callback);
            stream.AuthenticateAsClient(_settings.Host);

            _stream = stream;
        }

        internal override void Close()
        {
            // Returns quietly when Open never succeeded or the channel is already disposed.
            if (_client == null)
                return;

            WriteToStream(CommandManager.GetCmd(CommandEnum.Disconnect));

            List<ServerReply> replies = Read();

            if (replies.Count == 0)
                throw new ChannelException(ChannelException.Type.NoReply);

            // Any other reply code leaves the connection open, and the method returns without
            // error.
            if (replies[0].Code.Enumeration == ReturnCodeEnum.ServiceClosingControlConnection)
            {
                Dispose();
            }            
        }

        internal override void SetPortNumber(int portNumber)
        {
            _portNumber = portNumber;
        }

        #region Properties

        internal override Stream Stream
        {
            get { return _stream; }
        }

        internal override bool Online
        {
            get 
            {
                if (_client != null)
                    return _client.Connected;
                else
                    return false;
            }
        }

        #endregion Properties

        #endregion Overrides

        #endregion Internal

        #endregion Internal

        #region Public

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion Public
    }
}
