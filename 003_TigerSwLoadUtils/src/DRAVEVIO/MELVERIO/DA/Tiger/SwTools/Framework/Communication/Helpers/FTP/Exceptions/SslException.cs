/*
 * Specialises FtpException with its own Type enum of two SSL failure kinds; the constructors only
 * forward the chosen kind, plus any message and inner exception, to the base.
 */
using System;
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Exceptions
{
    public class SslException : FtpException<SslException.Type>
    {
        public enum Type { FailedValidation, SslNotSupported }
        public SslException(SslException.Type type) : base(type)
        {
        }
        public SslException(SslException.Type type, String message, Exception innerException) : base(type, message, innerException)
        {
        }
    }
}
