/*
 * Generic exception for the MMS helpers that carries a kind value of type T and, in the overloads
 * that take one, an integer return code. Both properties are set only by the constructors.
 */
using System;
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.MMS.Exceptions
{
    public class MmsException<T> : Exception
    {
        public MmsException(T type)
        {
            ExceptionType = type;
        }
        public MmsException(T type, int returnCode)
        {
            ExceptionType = type;
            ReturnCode = returnCode;
        }
        public MmsException(T type, String message) : base(message)
        {
            ExceptionType = type;
        }
        public MmsException(T type, String message, int returnCode) : base(message)
        {
            ExceptionType = type;
            ReturnCode = returnCode;
        }
        public MmsException(T type, String message, Exception innerException) : base(message, innerException)
        {
            ExceptionType = type;
        }
        public MmsException(T type, String message, Exception innerException, int returnCode) : base(message, innerException)
        {
            ExceptionType = type;
            ReturnCode = returnCode;
        }
        public T ExceptionType
        {
            get;
            private set;
        }
        /// <summary>
        /// Constructors without a returnCode parameter leave this at the int default of 0, so a
        /// zero here may mean no code was supplied.
        /// </summary>
        public int ReturnCode
        {
            get;
            private set;
        }
    }
}
