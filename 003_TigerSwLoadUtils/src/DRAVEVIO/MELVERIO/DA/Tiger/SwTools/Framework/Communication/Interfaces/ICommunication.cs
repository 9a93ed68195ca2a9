using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Modes;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces
{
    /// <summary>
    /// Module name: ICommunication.cs.
    /// 
    /// Description: Contains the ICommunication interface.
    /// </summary>
    public interface ICommunication
    {
        /// <summary>
        /// Connects to the server.
        /// </summary>
        void Connect();

        /// <summary>
        /// Disconnects from the server.
        /// </summary>
        void Disconnect();

        /// <summary>
        /// Authenticates the user on the server.
        /// </summary>
        /// <param name="username">User name</param>
        /// <param name="password">Password</param>
        void AuthenticateUser(string username, string password);

        /// <summary>
        /// Handle of the communication.
        /// </summary>
        string Handle { get; }

        /// <summary>
        /// Settings of the communication.
        /// </summary>
        ISettings Settings { get; }

        /// <summary>
        /// Indicates if the communication is online.
        /// </summary>
        bool Online { get; }

        /// <summary>
        /// Indicates if the user is logged in.
        /// </summary>
        bool UserLoggedIn { get; }

        /// <summary>
        /// Server mode of the communication.
        /// </summary>
        ServerMode Server { get; }
    }
}
