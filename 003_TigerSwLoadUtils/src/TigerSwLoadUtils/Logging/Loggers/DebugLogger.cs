using System;
using System.Diagnostics;
using TigerSwLoadUtils.Lists;
using TigerSwLoadUtils.Logging.Helpers;
using TigerSwLoadUtils.Logging.Interfaces;

namespace TigerSwLoadUtils.Logging.Loggers
{
    /// <summary>
    /// Writes each event to the System.Diagnostics trace listeners (the debugger output by
    /// default), otherwise like FileLogger.
    /// </summary>
    public class DebugLogger : ILogger
    {
        //Public events.
        public event EventHandler Logged;

        public LoggerType Type
        {
            get
            {
                return LoggerType.DebugLogger;
            }
        }

        public LogEventType LogLevel { get; private set; }

        public string SourceType { get; private set; }

        private SortableBindingList<ILogEvent> _logEvents = new SortableBindingList<ILogEvent>();
        public SortableBindingList<ILogEvent> LoggedEvents
        {
            get
            {
                return _logEvents;
            }
            set
            {
                _logEvents = value;
            }
        }

        public DebugLogger(string sourceType, LogEventType logLevel)
        {
            SourceType = sourceType;
            LogLevel = logLevel;
        }

        //Public methods.
        public void Log(ILogEvent logEvent)
        {
            // Same filter as FileLogger: only types at or below LogLevel are written.
            if (logEvent.Type > LogLevel)
                return;

            string caller = new StackTrace().GetFrame(1).GetMethod().Name;

            logEvent.Source = StringFactory.GetSourceString(SourceType.ToString(), caller);
            // Trace rather than Debug, so the output does not depend on how the caller was built.
            Trace.WriteLine(logEvent.ToString());
            LoggedEvents.Add(logEvent);

            if (Logged != null)
                Logged(this, new LoggedEventArgs());
        }

        public SortableBindingList<ILogEvent> GetLoggedEvents(LogEventType logEventType)
        {
            SortableBindingList<ILogEvent> logEvents = new SortableBindingList<ILogEvent>();

            foreach (ILogEvent logEvent in LoggedEvents)
            {
                if (logEvent.Type == logEventType)
                    logEvents.Add(logEvent);
            }

            return logEvents;
        }

        public override string ToString()
        {
            return typeof(DebugLogger).ToString() + " at log level " + LogLevel.ToString() + ".";
        }
    }
}
