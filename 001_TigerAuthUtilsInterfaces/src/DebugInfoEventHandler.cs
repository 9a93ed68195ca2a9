namespace TigerAuthUtils.Interfaces
{
    /// <summary>
    /// Signature of DebugInfoEvent: a diagnostic message from a TigerAuthUtils service.
    /// </summary>
    public delegate void DebugInfoEventHandler(object sender, string message);
}
