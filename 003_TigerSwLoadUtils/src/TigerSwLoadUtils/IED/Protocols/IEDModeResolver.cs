using System;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Modes;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Settings;

namespace TigerSwLoadUtils.IED.Protocols
{
    /// <summary>
    /// Tells a device's mode from the greeting of its FTP server: the bootloader and the application
    /// greet differently.
    /// </summary>
    public static class IEDModeResolver
    {
        private const int FtpControlPort = 21;
        private const int FtpDataPort = 20;
        private const int Timeout = 5000;

        /// <summary>
        /// Connects to the FTP server of the device at address id and maps the server mode its
        /// greeting gave. A device that does not answer (or greets as no Tiger server) is Unknown.
        /// </summary>
        public static IEDMode GetIEDMode(string id)
        {
            string handle = string.Format("IEDModeResolver {0} {1}", id, Guid.NewGuid());
            IFTP ftp = CommunicationManager.CreateFTPCommunication(handle, new FTPSettings(id, FtpControlPort, FtpDataPort, Timeout, SecurityMode.None));
            try
            {
                try
                {
                    ftp.Connect();
                }
                catch (Exception)
                {
                    // Nothing answered (the server mode stays Unknown), or a step after the
                    // greeting failed (the server mode already tells the greeting).
                }

                switch (ftp.Server)
                {
                    case ServerMode.TigerBootloaderFTPServer:
                        return IEDMode.Bootloader;
                    case ServerMode.TigerApplicationFTPServer:
                    case ServerMode.TigerApplicationFTPSServer:
                        return IEDMode.Application;
                    default:
                        return IEDMode.Unknown;
                }
            }
            finally
            {
                CommunicationManager.RemoveCommunication(handle);
            }
        }
    }
}
