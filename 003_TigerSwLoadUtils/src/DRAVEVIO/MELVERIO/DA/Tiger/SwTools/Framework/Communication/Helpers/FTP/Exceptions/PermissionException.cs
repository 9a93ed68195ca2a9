/*
 * Typed FTP exception with a single type, PermissionDenied, passed to the FtpException base
 * without a message.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Exceptions
{
    public class PermissionException : FtpException<PermissionException.Type>
    {
        public enum Type : int
        {
            PermissionDenied
        }

        public PermissionException(Type type)
            : base(type)
        {}
    }
}
