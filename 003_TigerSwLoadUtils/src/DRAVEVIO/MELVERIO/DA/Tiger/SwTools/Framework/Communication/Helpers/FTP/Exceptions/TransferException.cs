/*
 * Typed FTP exception for transfers that fail or name a missing file; only the type reaches
 * FtpException.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Exceptions
{
    public class TransferException : FtpException<TransferException.Type>
    {
        public enum Type : int
        {
            FileNotFound,
            Failed
        }

        public TransferException(Type type)
            : base(type)
        {}
    }
}
