/*
 * Typed FTP exception for unexpected server replies, whose message and inner exception pass
 * unchanged to the FtpException base.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Exceptions
{
    using System;

    public class ServerReplyException : FtpException<ServerReplyException.Type>
    {
        public enum Type : int
        {
            UnexpectedReply
        }

        public ServerReplyException(Type type, string message, Exception innerException)
            : base(type, message, innerException)
        {}
    }
}
