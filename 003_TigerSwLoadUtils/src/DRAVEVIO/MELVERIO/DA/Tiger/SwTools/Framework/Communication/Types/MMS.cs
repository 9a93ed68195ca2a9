/*
 * Fronts one MMS Connection for a handle and its settings, writing every step to an in-memory log.
 * Connect creates the connection once and opens it. AuthenticateUser needs an open connection,
 * logs the user in, then saves domains and the technical key. Read and Write pass values through,
 * and Disconnect closes the connection. Connect and AuthenticateUser catch every exception, log it
 * and return, so callers learn the outcome from Online and UserLoggedIn; Read and Write let
 * exceptions reach the caller.
 */
using System.Text;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.MMS;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.MMS.Exceptions;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Settings;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Modes;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Types
{
    public class MMS : IMMS
    {
        private Connection _connection = null;
        private StringBuilder _log = new StringBuilder();

        #region Public

        #region Constructors

        public MMS(string handle, ISettings settings)
        {
            Handle = handle;
            Settings = settings;

            // AppendLine of NewLine adds two line breaks, so the log opens with an empty line
            // pair.
            _log.AppendLine(System.Environment.NewLine);
        }

        #endregion Constructors

        #region Methods

        #region Public

        private void WriteLog(string message)
        {
            _log.AppendLine(message);
        }

        public void Connect()
        {
            WriteLog("Connecting ...");
            WriteLog("");

            // connect to server
            try
            {
                if (_connection == null)
                {
                    WriteLog("\tCreating new connection...");
                    // Settings must be an MMSSettings; any other ISettings throws here, and the
                    // catch below logs it like a failed open.
                    _connection = new Connection((MMSSettings)Settings);
                    WriteLog("\tNew connection created.");
                }

                WriteLog("\tOpening new connection...");
                // An existing connection is reused, so a second Connect calls Open again on the
                // same object.
                _connection.Open();
                WriteLog(string.Format("\tNew connection opened."));
            }
            catch (System.Exception ex)
            {
                WriteLog(string.Format("\tFailed to open connection. Exception: {0}", ex.Message));

                // connection failed, dispose connection
                if (_connection != null)
                {
                    _connection.Dispose();
                }
                // Dropping the failed connection makes Online and UserLoggedIn report false and
                // lets the next Connect build a new one.
                _connection = null;

                return;
            }

            WriteLog("");
            WriteLog("Connected.");
            WriteLog("");
        }

        public void Disconnect()
        {
            WriteLog("Disconnecting ...");
            WriteLog("");

            // When not connected, only the log lines are written. After Close the connection
            // object is kept, and Online then reports its state.
            if (_connection != null &&
                _connection.Online)
            {
                try
                {
                    WriteLog("\tClosing connection...");
                    _connection.Close();
                }
                catch (System.Exception ex)
                {
                    WriteLog(string.Format("\tFailed to close connection. Exception: {0}.", ex.Message));
                }

                WriteLog(string.Format("\tConnection closed."));
            }

            WriteLog("");
            WriteLog("Disconnected.");
            WriteLog("");
        }

        public void AuthenticateUser(string username, string password)
        {
            WriteLog("Authenticating user ...");

            try
            {
                if (_connection == null)
                {
                    // These throws are caught by the catch below, logged and swallowed, so the
                    // caller sees no exception.
                    throw new ConnectionException(ConnectionException.Type.NotCreated);
                }

                if (!_connection.Online)
                {
                    throw new ConnectionException(ConnectionException.Type.NotOnline);
                }

                _connection.AuthenticateUser(username, password);

                if (_connection.UserLoggedIn)
                {
                    WriteLog("\tUser logged in.");

                    // save domains
                    _connection.SaveDomains();

                    // save technical key
                    _connection.SaveTechnicalKey();
                }
                else
                {
                    throw new ConnectionException(ConnectionException.Type.NotLoggedIn);
                }
            }
            catch (System.Exception ex)
            {
                WriteLog(string.Format("\tFailed to authenticate user. Exception: {0}.", ex.Message));
                return;
            }

            WriteLog(string.Format("User authenticated."));
            WriteLog("");
        }

        public string Read(string dataPoint)
        {
            WriteLog(string.Format("Reading value from data point {0} ...", dataPoint));
            // There is no null check here: Read and Write need a successful Connect, and any
            // exception from the connection goes to the caller after only the first log line.
            string value = _connection.Read(dataPoint);
            WriteLog(string.Format("Value is {0}", value));
            WriteLog("");
            return value;
        }

        public void Write(string dataPoint, string value)
        {
            WriteLog(string.Format("Writing value {0} to data point {1} ...", value, dataPoint));
            _connection.Write(dataPoint, value);
            WriteLog(string.Format("Value successfully written."));
            WriteLog("");
        }

        #endregion Public

        #endregion Methods

        #region Properties
        
        #region Public
        
        public string Handle { get; private set; }

        public ISettings Settings { get; private set; }

        public bool Online
        {
            // False both before the first Connect and after a failed one, since _connection is
            // null then.
            get { return _connection != null ? _connection.Online : false; }
        }

        public bool UserLoggedIn
        {
            get { return _connection != null ? _connection.UserLoggedIn : false; }
        }

        public ServerMode Server { get; private set; }

        #endregion Public

        #endregion Properties

        #endregion Public      
    }
}
