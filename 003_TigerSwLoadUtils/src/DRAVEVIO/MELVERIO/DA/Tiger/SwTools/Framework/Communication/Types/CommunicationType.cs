namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Types
{
    /// <summary>
    /// Module name: CommunicationType.cs.
    /// 
    /// Description: The communication types CommunicationManager can create.
    /// </summary>
    public enum CommunicationType
    {
        FTP,
        HTTP,
        MMS
    }
}
