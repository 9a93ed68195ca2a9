/*
 * Signals why an MMS connection call could not go ahead, as one of three Type values: connection
 * not created, not online, or user not logged in.
 */
using System;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.MMS.Exceptions
{
    public class ConnectionException : MmsException<ConnectionException.Type>
    {
        public ConnectionException(Type type)
            :
                base(type)
        { }

        public ConnectionException(Type type, string message, Exception innerException)
            :
                base(type, message, innerException)
        { }

        public enum Type
        {
            NotCreated,
            NotOnline,
            NotLoggedIn
        }
    }
}
