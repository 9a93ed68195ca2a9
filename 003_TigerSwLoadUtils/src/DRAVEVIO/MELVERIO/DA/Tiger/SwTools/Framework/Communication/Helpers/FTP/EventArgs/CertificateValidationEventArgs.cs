namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.EventArgs
{
    using System.Security.Cryptography.X509Certificates;

    /// <summary>
    /// Carries the server certificate to the handlers. A handler sets Valid to accept it; with no
    /// handler, or none that accepts, the certificate is refused.
    /// </summary>
    public class CertificateValidationEventArgs : System.EventArgs
    {
        public CertificateValidationEventArgs(X509Certificate certificate)
        {
            Certificate = certificate;
            Valid = false;
        }

        public X509Certificate Certificate { get; private set; }

        public bool Valid { get; set; }
    }
}
