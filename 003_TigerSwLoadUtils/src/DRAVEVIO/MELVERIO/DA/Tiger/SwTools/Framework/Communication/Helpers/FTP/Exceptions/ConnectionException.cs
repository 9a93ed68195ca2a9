/*
 * Typed FTP exception for connection failures: not connected, a rejected user or password, or a
 * closed connection.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Exceptions
{
    public class ConnectionException : FtpException<ConnectionException.Type>
    {
        public enum Type : int
        {
            NotConnected,
            InvalidUserOrPassword,
            Closed
        }

        public ConnectionException(Type type)
            : base(type)
        {}
    }
}
