namespace TigerSwLoadUtils.Reporting
{
    /// <summary>
    /// Kind of a reported event.
    /// </summary>
    public enum EventType
    {
        Message,
        Warning,
        Error
    }
}
