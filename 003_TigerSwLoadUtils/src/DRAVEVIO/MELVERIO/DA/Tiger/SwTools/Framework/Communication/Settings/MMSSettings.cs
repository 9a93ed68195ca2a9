using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Settings
{
    /// <summary>
    /// Module name: MMSSettings.cs.
    /// 
    /// Description: Settings of an MMS communication: the server name and host the association is
    /// initiated with, and its timeout.
    /// </summary>
    public class MMSSettings : ISettings
    {
        public MMSSettings(string serverName, string host, int timeout)
        {
            ServerName = serverName;
            Host = host;
            Timeout = timeout;
        }

        public string ServerName { get; private set; }

        public string Host { get; private set; }

        public int Timeout { get; private set; }
    }
}
