using System;
using System.Drawing;
using TigerSwLoadUtils.Logging.Helpers;

namespace TigerSwLoadUtils.Logging.Interfaces
{
    /// <summary>
    /// Severity of a log event. The most severe is the lowest value: a logger keeps the events
    /// whose type is at or below its LogLevel.
    /// </summary>
    public enum LogEventType
    {
        FATAL,
        ERROR,
        WARNING,
        INFO,
        DEBUG
    }

    /// <summary>
    /// One logged event.
    /// </summary>
    public interface ILogEvent
    {
        LogEventType Type { get; }
        DateTime Timestamp { get; set; }
        LogEventTimestamp LogEventTimestamp { get; }
        string Description { get; }
        Exception Exception { get; }
        Bitmap Image { get; }
        string Source { get; set; }
    }
}
