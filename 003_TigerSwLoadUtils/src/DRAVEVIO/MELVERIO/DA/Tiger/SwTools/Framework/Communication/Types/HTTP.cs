using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Modes;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Types
{
    /// <summary>
    /// Module name: HTTP.cs.
    /// 
    /// Description: An HTTP communication. It keeps its handle and settings and tracks Online and
    /// UserLoggedIn; it holds no protocol of its own.
    /// </summary>
    public class HTTP : ICommunication
    {
        public HTTP(string handle, ISettings settings)
        {
            Handle = handle;
            Settings = settings;
        }

        public void Connect()
        {
            Online = true;
        }

        public void Disconnect()
        {
            Online = false;
            UserLoggedIn = false;
        }

        /// <summary>
        /// A user can log in only on an online communication.
        /// </summary>
        public void AuthenticateUser(string username, string password)
        {
            UserLoggedIn = Online;
        }

        public string Handle { get; private set; }

        public ISettings Settings { get; private set; }

        public bool Online { get; private set; }

        public bool UserLoggedIn { get; private set; }

        public ServerMode Server { get; private set; }
    }
}
