/*
 * Wraps an MMS session driven through Service calls and logs each step to an in-memory text log.
 * The expected order is Open, which only marks the object online, then AuthenticateUser, which
 * initiates the association and stores the returned handle. SaveDomains then fetches the server's
 * domain names, and SaveTechnicalKey takes the prefix of the first domain ending in "LD0". Read
 * and Write prefix each data point's logical device with that key and use the stored handle. Close
 * concludes the association and clears both flags, even when concluding fails.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.MMS
{
    using System;
    using System.Collections.Generic;

    using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Settings;
    using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.MMS.Exceptions;
    using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.MMS.Objects;

    using System.Net.Sockets;
    using System.Text;

    internal class Connection : IDisposable
    {
        #region Variables

        /// <summary>
        /// Provides ServerName, Host and Timeout for setting up the association.
        /// </summary>
        private MMSSettings _settings = null;
        private bool _online;
        private bool _userLoggedIn;

        /// <summary>
        /// Only appended to; nothing in this class reads it back.
        /// </summary>
        private StringBuilder _log = new StringBuilder();

        /// <summary>
        /// Refilled by each SaveDomains call; SaveTechnicalKey searches it in list order.
        /// </summary>
        private List<string> _domains = new List<string>();
        /// <summary>
        /// Empty until SaveTechnicalKey succeeds; while it is empty, Read and Write use the bare
        /// logical device name.
        /// </summary>
        private string _technicalKey = string.Empty;
        /// <summary>
        /// Association handle returned by Association_Initiate_Auth. It is zero before
        /// authentication, and a negative value there is treated as failure.
        /// </summary>
        private int _handle = 0;

        #endregion

        #region Functions

        public Connection(MMSSettings settings)
        {
            _settings = settings;
            // Writes two line breaks: the NewLine value plus AppendLine's own terminator.
            _log.AppendLine(Environment.NewLine);
        }

        private void WriteLog(string message)
        {
            _log.AppendLine(message);
        }

        internal void Open()
        {
            WriteLog("Opening connection...");
            WriteLog(string.Empty);

            // No network call happens here; the association is created only in AuthenticateUser.
            Online = true;

            WriteLog("Connection open.");
            WriteLog(string.Empty);
        }

        internal void Close()
        {
            WriteLog("Closing connection...");

            try
            {
                // Uses whatever handle is stored, so closing before authentication passes zero.
                int returnCode = Service.Association_Conclude(_handle);
                if (returnCode != 0)
                    throw new ServiceException(ServiceException.Type.Association_Conclude_Failed, returnCode);

                WriteLog("Connection closed.");
                WriteLog(string.Empty);
            }
            catch(Exception ex)
            {
                // Every failure, including the ServiceException for a nonzero return code, ends
                // here and is only logged, so Close does not rethrow it.
                WriteLog(string.Format("Failed to close connection. Exception: {0}", ex.Message));
                WriteLog(string.Empty);
            }
            finally
            {
                // Runs on success and failure alike, so after Close the object always reports
                // offline and logged out.
                Online = false;
                UserLoggedIn = false;
            }
        }

        internal void AuthenticateUser(string username, string password)
        {
            // Cleared first so that a failed attempt leaves the user logged out instead of keeping
            // an earlier login.
            UserLoggedIn = false;

            WriteLog("Authenticating user...");
            WriteLog(string.Empty);

            // The result is stored before the sign check, so a failed attempt replaces any earlier
            // handle with the negative code.
            _handle = Service.Association_Initiate_Auth(_settings.ServerName, _settings.Host, _settings.Timeout, password);
            // Example: a return of -5 throws with -5 as the code and leaves UserLoggedIn false.
            if (_handle < 0)
                throw new ServiceException(ServiceException.Type.Association_Initiate_Auth_Failed, _handle);

            WriteLog("User authenticated.");
            WriteLog(string.Empty);

            UserLoggedIn = true;
        }

        internal void SaveDomains()
        {
            WriteLog("Saving domains...");
            WriteLog(string.Empty);

            // Cleared before the service call, so a failed call leaves the list empty.
            _domains.Clear();
            // Unmanaged output buffers of 2, 4 and 3300 bytes. Only the last is read back, as a
            // null-terminated ANSI string.
            IntPtr totalantall = System.Runtime.InteropServices.Marshal.AllocHGlobal(2);
            IntPtr deletable = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
            IntPtr list = System.Runtime.InteropServices.Marshal.AllocHGlobal(3300);

            // The three buffers are freed however the call ends.
            try
            {
                // Uses the stored handle, so AuthenticateUser must have succeeded first.
                int returnCode = Service.VMD_GetNameList(_handle, 9, 0, string.Empty, false, string.Empty, totalantall, deletable, list);
                switch (returnCode)
                {
                    // Successful
                    case 0:
                        {
                            // Names are separated by carriage returns, and empty pieces, such as
                            // one after a trailing '\r', are skipped. Example: "A\rB\r" yields "A"
                            // and "B"; a '\n' after a '\r' would stay at the start of the next
                            // name.
                            string[] _domains_temp = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(list).Split('\r');

                            foreach (string value in _domains_temp)
                            {
                                if (value.Length > 0)
                                    _domains.Add(value);
                            }

                        }
                        break;

                    default:
                        // Any nonzero code throws; the finally block still frees all three
                        // buffers.
                        throw new ServiceException(ServiceException.Type.VMD_GetNameList_Failed, returnCode);
                }
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(totalantall);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(deletable);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(list);
            }

            // Save data to log
            WriteLog("Saved following domains:");
            WriteLog(string.Empty);

            foreach (var item in _domains)
            {
                WriteLog(item);
            }

            WriteLog(string.Empty);
        }

        internal void SaveTechnicalKey()
        {
            WriteLog("Saving technical key...");
            WriteLog(string.Empty);

            // The first domain in list order that ends with this suffix is used.
            string keyIdentifier = "LD0";
            foreach (var item in _domains)
            {
                if (item.EndsWith(keyIdentifier))
                {
                    // Example: the domain "XYZLD0" gives the technical key "XYZ".
                    _technicalKey = item.Substring(0, item.Length - keyIdentifier.Length);
                    WriteLog(string.Format("Technical key {0} saved.", _technicalKey));
                    WriteLog(string.Empty);
                    return;
                }
            }

            // If none of domains met search criteria then throw a general exception.
            throw new GeneralException(GeneralException.Type.TechnicalKeyNotFound, string.Format("None of the domains matched search criteria {0}.", keyIdentifier));
        }

        internal string Read(string dataPoint)
        {
            WriteLog(string.Format("Reading data point {0} value...", dataPoint));
            WriteLog(string.Empty);
            // Parsed into the logical device and variable name that the read uses.
            DataPoint dp = new DataPoint(dataPoint);
            // 70000-byte unmanaged buffer that receives the value as a null-terminated ANSI
            // string.
            IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(70000);

            // Example: technical key "XYZ" and logical device "CTRL" address the device "XYZCTRL".
            string logicalDevice = string.Format("{0}{1}", _technicalKey, dp.LogicalDevice);

            // The buffer is freed however the read ends.
            try
            {
                // Return code 0 is success; -1, -2 and -3 map to specific messages, and any other
                // value maps to "Unknown error". All failures are thrown as ServiceException
                // carrying the code.
                int returnCode = Service.NamedVariableRead(_handle, logicalDevice, dp.VariableName, -1, buffer, 0, 0, 0, 0);
                switch (returnCode)
                {
                    case 0:
                        // Copied into a managed string before the finally block frees the buffer.
                        dp.Value = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(buffer);
                        break;
                    case -1:
                        throw new ServiceException(ServiceException.Type.NamedVariableRead, "No such variable.", returnCode);
                    case -2:
                        throw new ServiceException(ServiceException.Type.NamedVariableRead, "Variable not primitive.", returnCode);
                    case -3:
                        throw new ServiceException(ServiceException.Type.NamedVariableRead, "Variable not readable (type not supported).", returnCode);
                    default:
                        throw new ServiceException(ServiceException.Type.NamedVariableRead, "Unknown error.", returnCode);
                }
            }
            finally
            {
                // Runs before any thrown ServiceException leaves the method, so the buffer is
                // released on every path.
                System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
            }

            WriteLog(string.Format("Data point value is {0}", dp.Value));
            WriteLog(string.Empty);

            return dp.Value;
        }

        internal void Write(string dataPoint, string value)
        {
            WriteLog(string.Format("Writing value {0} to data point {1}...", value, dataPoint));
            WriteLog(string.Empty);

            DataPoint dp = new DataPoint(dataPoint);

            string logicalDevice = string.Format("{0}{1}", _technicalKey, dp.LogicalDevice);

            // The value is passed as a string, with the same key prefixing and return-code mapping
            // as Read and no unmanaged buffer.
            int returnCode = Service.NamedVariableWrite(_handle, logicalDevice, dp.VariableName, -1, value, 0, 0, 0, 0);
            switch (returnCode)
            {
                case 0:
                    WriteLog(string.Format("Wrote data point value."));
                    WriteLog(string.Empty);
                    break;
                case -1:
                    throw new ServiceException(ServiceException.Type.NamedVariableWrite, "No such variable.", returnCode);
                case -2:
                    throw new ServiceException(ServiceException.Type.NamedVariableWrite, "Variable not primitive.", returnCode);
                case -3:
                    throw new ServiceException(ServiceException.Type.NamedVariableWrite, "Variable not writable (type not supported).", returnCode);
                default:
                    throw new ServiceException(ServiceException.Type.NamedVariableWrite, "Unknown error.", returnCode);
            }
        }

        /// <summary>
        /// Does not conclude the association; Close does that.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~Connection()
        {
            Dispose(false);
        }

        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set by Open and cleared by Close; it tracks those calls, not the association itself.
        /// </summary>
        public bool Online
        {
            get { return _online; }
            private set { _online = value; }
        }

        /// <summary>
        /// True only between a successful AuthenticateUser and the next Close or authentication
        /// attempt.
        /// </summary>
        public bool UserLoggedIn
        {
            get { return _userLoggedIn; }
            private set { _userLoggedIn = value; }
        }

        #endregion
    }
}
