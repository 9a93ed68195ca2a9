using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Modes;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Settings
{
    /// <summary>
    /// Module name: FTPSettings.cs.
    /// 
    /// Description: Settings of an FTP communication: the host (an IP address literal), the control
    /// and data ports, the timeout in milliseconds and the security mode.
    /// </summary>
    public class FTPSettings : ISettings
    {
        public FTPSettings(string host, int controlPortNumber, int dataPortNumber, int timeout, SecurityMode security)
        {
            Host = host;
            ControlPortNumber = controlPortNumber;
            DataPortNumber = dataPortNumber;
            Timeout = timeout;
            Security = security;
        }

        public string Host { get; private set; }

        public int ControlPortNumber { get; private set; }

        public int DataPortNumber { get; private set; }

        public int Timeout { get; private set; }

        /// <summary>
        /// Set by the connection when an FTPS greeting forces explicit SSL.
        /// </summary>
        public SecurityMode Security { get; set; }
    }
}
