using System;
using TigerSwLoadUtils.Lists;
using TigerSwLoadUtils.Logging.Loggers;

namespace TigerSwLoadUtils.Logging.Interfaces
{
    /// <summary>
    /// A logger for one source type that keeps the events at or below its LogLevel.
    /// </summary>
    public interface ILogger
    {
        event EventHandler Logged;

        LoggerType Type { get; }
        LogEventType LogLevel { get; }
        string SourceType { get; }
        SortableBindingList<ILogEvent> LoggedEvents { get; set; }

        void Log(ILogEvent logEvent);
        SortableBindingList<ILogEvent> GetLoggedEvents(LogEventType logEventType);
    }
}
