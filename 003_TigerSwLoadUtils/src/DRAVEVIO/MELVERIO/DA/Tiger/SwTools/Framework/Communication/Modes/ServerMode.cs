namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Modes
{
    /// <summary>
    /// Module name: ServerMode.cs.
    /// 
    /// Description: The kind of server a communication is connected to, told by its greeting.
    /// </summary>
    public enum ServerMode
    {
        Unknown,
        TigerBootloaderFTPServer,
        TigerApplicationFTPServer,
        TigerApplicationFTPSServer,
        StandardFTPServer
    }
}
