/*
 * Keeps one process-wide registry of communication objects keyed by a handle string that the
 * caller chooses. Each Create method rejects a handle that is already registered, asks
 * CommunicationFactory to build the object for the requested kind, stores it and returns it. The
 * FTP and MMS variants cast the result to their narrower interface. GetCommunication looks up a
 * handle, and RemoveCommunication disconnects an online object before dropping it, so a handle can
 * be reused only after it has been removed.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication
{
    using System;
    using System.Collections.Generic;

    using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;
    using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers;
    using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Types;

    /// <summary>
    /// This class manages file system parameter logical communications.
    /// </summary>
    public static class CommunicationManager
    {
        #region Variables

        /// <summary>
        /// Handle-to-object map shared by every method below. The default string comparer is
        /// ordinal and case-sensitive, so "ftp1" and "FTP1" are separate handles, and a null handle
        /// makes ContainsKey throw ArgumentNullException.
        /// </summary>
        private static Dictionary<string, ICommunication> _communications = new Dictionary<string, ICommunication>(); 

        #endregion

        #region Functions

        public static ICommunication CreateCommunication(string handle, CommunicationType communicationType, ISettings settings)
        {
            // The duplicate check runs before the factory call, so a handle already in use fails
            // without constructing anything.
            if (_communications.ContainsKey(handle))
            {
                throw new Exception(string.Format("{0} handle already in use!", handle));
            }

            ICommunication communication = CommunicationFactory.CreateInstance(handle, communicationType, settings);
            _communications.Add(handle, communication);

            return communication;
        }

        public static IFTP CreateFTPCommunication(string handle, ISettings settings)
        {
            if (_communications.ContainsKey(handle))
            {
                throw new Exception(string.Format("{0} handle already in use!", handle));
            }

            ICommunication communication = CommunicationFactory.CreateInstance(handle, CommunicationType.FTP, settings);
            _communications.Add(handle, communication);

            // The cast succeeds only if the class mapped to CommunicationType.FTP implements IFTP;
            // otherwise InvalidCastException is thrown after the object has already been added
            // under the handle.
            return (IFTP)communication;
        }

        public static IMMS CreateMMSCommunication(string handle, ISettings settings)
        {
            if (_communications.ContainsKey(handle))
            {
                throw new Exception(string.Format("{0} handle already in use!", handle));
            }

            ICommunication communication = CommunicationFactory.CreateInstance(handle, CommunicationType.MMS, settings);
            _communications.Add(handle, communication);

            // Same rule as the FTP variant: the object is registered before the cast to IMMS is
            // attempted.
            return (IMMS)communication;
        }

        public static ICommunication GetCommunication(string handle)
        {
            if (_communications.ContainsKey(handle))
                return _communications[handle];
            else
                throw new Exception(string.Format("{0} does not exist!", handle));
        }

        public static void RemoveCommunication(string handle)
        {
            if (_communications.ContainsKey(handle))
            {
                ICommunication communication = _communications[handle];
                // Disconnect is called only on an online object, so removing an offline one skips
                // it.
                if(communication.Online)
                    communication.Disconnect();

                // The entry is dropped only after Disconnect returns; if Disconnect throws, the
                // handle stays registered.
                _communications.Remove(handle);
            }
            else
                throw new Exception(string.Format("{0} does not exist!", handle));
        } 

        #endregion
    }
}
