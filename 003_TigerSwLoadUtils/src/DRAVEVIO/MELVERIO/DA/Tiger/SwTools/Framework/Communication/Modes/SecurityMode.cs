namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Modes
{
    /// <summary>
    /// Module name: SecurityMode.cs.
    /// 
    /// Description: How an FTP connection is secured.
    /// </summary>
    public enum SecurityMode
    {
        None,
        ImplicitSSL,
        ExplicitSSL
    }
}
