/*
 * Abstract FTP channel: subclasses open a plain or TLS-wrapped connection, expose its stream and
 * online state, close it, and accept a port number before opening.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Channels
{
    using System.IO;
    using System.Net.Security;

    internal abstract class Channel
    {
        #region Fucntions

        protected Channel()
        {}

        internal abstract void Open();
        /// <summary>
        /// The callback decides whether the server certificate is accepted when the channel is
        /// secured.
        /// </summary>
        internal abstract void Secure(RemoteCertificateValidationCallback callback);
        internal abstract void Close();
        internal abstract void SetPortNumber(int port);

        #endregion

        #region Properties

        internal abstract Stream Stream
        {
            get;
        }

        internal abstract bool Online
        {
            get;
        }

        #endregion
    }
}
