/*
 * Provides the data connection for FTP transfers, using a TcpClient connected to the configured
 * host. Open creates a plain stream and Secure creates a TLS stream. Both use the port given to
 * SetPortNumber, or the data port from the settings while that is zero, and both apply the
 * settings timeout to sends and receives. Stream is null until one of them succeeds and again
 * after Close, which shuts down the socket, waits until it reports disconnected, then releases the
 * stream and client. Dispose releases them without that wait.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Channels
{
    using System;
    using System.IO;
    using System.Net.Sockets;
    using System.Net.Security;
    using System.Security.Authentication;

    using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Settings;
    using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Exceptions;

    internal class DataChannel : Channel, IDisposable
    {
        #region Variables

        /// <summary>
        /// Supplies Host, Timeout and the default DataPortNumber for every open.
        /// </summary>
        private FTPSettings _settings = null;
        private TcpClient _client = null;
        private Stream _stream = null;

        /// <summary>
        /// Zero means no explicit port has been set, so Open and Secure fall back to the settings'
        /// data port.
        /// </summary>
        private int _portNumber = 0;

        #endregion

        #region Functions

        internal DataChannel(FTPSettings settings)
        {
            _settings = settings;
        }

        ~DataChannel()
        {
            // Passes false, so the finalizer touches neither the stream nor the client, which are
            // managed objects that may already be finalized.
            Dispose(false);
        }

        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_stream != null)
                {
                    _stream.Close();
                    _stream = null;
                }

                if (_client != null)
                {
                    _client.Close();
                    _client = null;
                }
            }
        }

        private void OpenChannel(int port)
        {
            // This TcpClient constructor connects synchronously and throws SocketException if it
            // fails, so the code below runs only after a connect attempt has returned.
            _client = new TcpClient(_settings.Host, port);
            // The timeout is set after connecting, so it governs reads and writes on the channel,
            // not the connect itself; the value is in milliseconds.
            _client.ReceiveTimeout = _settings.Timeout;
            _client.SendTimeout = _settings.Timeout;

            if (!_client.Connected)
                throw new ConnectionException(ConnectionException.Type.NotConnected);
            
            _stream = _client.GetStream();
        }

        private void OpenSecureChannel(int port, RemoteCertificateValidationCallback callback)
        {
            _client = new TcpClient(_settings.Host, port);
            _client.ReceiveTimeout = _settings.Timeout;
            _client.SendTimeout = _settings.Timeout;

            if (!_client.Connected)
                throw new ConnectionException(ConnectionException.Type.NotConnected);

            // Passing false means closing the SslStream also closes the inner network stream.
            SslStream sslStream = new SslStream(_client.GetStream(),
                                        false,
                                        callback);
            try
            {
                // The host name is the name the server certificate is checked against, subject to
                // what the validation callback returns.
                sslStream.AuthenticateAsClient(_settings.Host);
            }
            catch (AuthenticationException ex)
            {
                // Only the inner exception is wrapped, so the AuthenticationException's own
                // message is not carried forward.
                throw new SslException(SslException.Type.FailedValidation, "Failed to enable SSL on data channel.", ex.InnerException);
            }

            _stream = sslStream;
        }

        internal override void Open()
        {
            // Example: after SetPortNumber(50123), Open connects to port 50123; without that call
            // it connects to settings.DataPortNumber.
            if (_portNumber != 0)
                OpenChannel(_portNumber);
            else
                OpenChannel(_settings.DataPortNumber);
        }

        internal override void Secure(RemoteCertificateValidationCallback callback)
        {
            if (_portNumber != 0)
                OpenSecureChannel(_portNumber, callback);
            else
                OpenSecureChannel(_settings.DataPortNumber, callback);
        }

        internal override void Close()
        {
            if (_client != null)
            {
                if (_client.Connected)
                {
                    if (_client.Client != null && _client.Client.Connected)
                    {
                        // After the socket is shut down, the loop polls once per second until
                        // Connected is false, so Close blocks for at least one second whenever the
                        // socket was connected.
                        _client.Client.Disconnect(false);
                        do
                        {
                            System.Threading.Thread.Sleep(1000);
                        } while (_client.Client.Connected);
                    }
                }

                // Closed and cleared even when the client was already disconnected, so Online
                // returns false afterwards.
                if (_stream != null)
                {
                    _stream.Close();
                    _stream = null;
                }
                _client.Close();
                _client = null;
            }
        }

        internal override void SetPortNumber(int portNumber)
        {
            // Takes effect at the next Open or Secure; an already open channel keeps its current
            // port.
            _portNumber = portNumber;
        }

        public void Dispose()
        {
            Dispose(true);
            // The finalizer is suppressed because the stream and client have just been released.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Properties

        internal override Stream Stream
        {
            get { return _stream; }
        }

        internal override bool Online
        {
            get
            {
                // False after Close or Dispose, because both set _client to null.
                if (_client != null)
                    return _client.Connected;

                return false;
            }
        }

        #endregion
    }
}
