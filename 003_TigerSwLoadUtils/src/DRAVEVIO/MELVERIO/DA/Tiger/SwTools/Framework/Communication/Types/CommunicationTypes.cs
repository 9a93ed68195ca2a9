/*
 * Maps a CommunicationType value to the concrete class that CommunicationFactory constructs, with
 * one class each for FTP, HTTP and MMS.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Types
{
    using System;

    internal class CommunicationTypes
    {
        internal static Type GetType(CommunicationType communicationType)
        {
            // Any other value, including an undefined integer cast to the enum, throws
            // ArgumentNullException. The string passed becomes that exception's parameter name,
            // not its message.
            if (communicationType == CommunicationType.FTP)
                return typeof(FTP);
            else if (communicationType == CommunicationType.HTTP)
                return typeof(HTTP);
            else if (communicationType == CommunicationType.MMS)
                return typeof(MMS);
            else
                throw new ArgumentNullException("CommunicationType can not be null!");
        }
    }
}
