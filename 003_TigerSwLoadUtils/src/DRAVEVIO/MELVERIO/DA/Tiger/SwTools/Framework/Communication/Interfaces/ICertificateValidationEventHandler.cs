using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.EventArgs;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces
{
    /// <summary>
    /// Module name: ICertificateValidationEventHandler.cs
    /// 
    /// Description: Contains the CertificateValidationEventHandler.
    /// </summary>
    public delegate void CertificateValidationEventHandler(object sender, CertificateValidationEventArgs e);
}
