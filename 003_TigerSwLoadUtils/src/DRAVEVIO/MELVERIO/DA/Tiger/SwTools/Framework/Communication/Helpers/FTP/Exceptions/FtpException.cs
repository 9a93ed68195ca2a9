/*
 * Generic exception that carries a caller-chosen value of type T, such as an enum, in
 * ExceptionType next to the usual message and inner exception, so handlers can branch on the kind
 * of failure.
 */
using System;
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Exceptions
{
    public class FtpException<T> : Exception
    {
        public FtpException(T type)
        {
            ExceptionType = type;
        }
        public FtpException(T type, String message) : base(message)
        {
            ExceptionType = type;
        }
        public FtpException(T type, String message, Exception innerException) : base(message, innerException)
        {
            ExceptionType = type;
        }
        public T ExceptionType
        {
            get;
            private set;
        }
    }
}
