/*
 * Exception for FTP channel failures, tagged with a Type value passed to the generic base; NoReply
 * is the only kind defined.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Exceptions
{
    using System;

    public class ChannelException : FtpException<ChannelException.Type>
    {
        public enum Type : int
        {
            NoReply
        }

        public ChannelException(Type type)
            : base(type)
        {}

        public ChannelException(Type type, string message, Exception innerException)
            : base(type, message, innerException)
        {}
    }
}
