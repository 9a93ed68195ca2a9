namespace TigerSwLoadUtils.Logging.Loggers
{
    /// <summary>
    /// Logger kinds; LoggerTypes maps each to its class.
    /// </summary>
    public enum LoggerType
    {
        DebugLogger,
        CommandLineLogger,
        FileLogger
    }
}
