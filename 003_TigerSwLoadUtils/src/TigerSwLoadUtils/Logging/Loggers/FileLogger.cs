/*
 * Logs events that pass a level filter by appending each event's text as one line to a file,
 * keeping the events in a bindable list and raising Logged after each one. The public Log stamps
 * the event's source with the calling method's name, writes the line, stores the event and then
 * notifies subscribers. GetLoggedEvents filters the stored list by exact event type. Writing needs
 * a non-empty path, which only the three-argument constructor can supply because LogFilePath has a
 * private setter.
 */
using System;
using System.Diagnostics;
using System.IO;
using TigerSwLoadUtils.IO;
using TigerSwLoadUtils.Lists;
using TigerSwLoadUtils.Logging.Helpers;
using TigerSwLoadUtils.Logging.Interfaces;
using TigerSwLoadUtils.Logging.LogEvents;

namespace TigerSwLoadUtils.Logging.Loggers
{
    public class FileLogger : ILogger
    {
        //Public events.
        public event EventHandler Logged;

        public LoggerType Type
        {
            get
            {
                return LoggerType.FileLogger;
            }
        }

        public LogEventType LogLevel { get; private set; }

        public string SourceType { get; private set; }

        /// <summary>
        /// Holds every event that passed the level filter, in logging order; the setter can swap in
        /// a different list.
        /// </summary>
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

        public string LogFilePath { get; private set; }

        public FileLogger(string sourceType, LogEventType logLevel)
        {
            SourceType = sourceType;
            LogLevel = logLevel;
            LogFilePath = string.Empty;
        }

        public FileLogger(string sourceType, LogEventType logLevel, string logFilePath)
        {
            SourceType = sourceType;
            LogLevel = logLevel;
            LogFilePath = logFilePath;
        }

        //Private methods.
        private void Log(string line)
        {
            // A logger built without a path throws here on each event that passes the filter.
            if (string.IsNullOrEmpty(LogFilePath))
                throw new Exception("File logger can not log because target file path has not been set!");

            FileMode mode;

            // Appends to an existing file and creates it otherwise.
            if (File.Exists(LogFilePath))
            {
                mode = FileMode.Append;
            }
            else
            {
                mode = FileMode.Create;
            }

            FileStream stream = StreamUtils.GetFileStream(LogFilePath, mode, FileAccess.Write, FileShare.None, 10, 500);

            // Disposing the writer flushes the line and closes the underlying file stream.
            using (TextWriter swriter = new StreamWriter(stream))
            {
                swriter.WriteLine(line);
                swriter.Close();
            }
        }

        //Public methods.
        public void Log(ILogEvent logEvent)
        {
            // An event passes only if its Type value is at most LogLevel, so LogLevel itself and
            // every lower enum value are logged.
            if (logEvent.Type > LogLevel) //This log event is irrelevant.
                return;

            // Frame 0 is this method, so frame 1 is the method that called Log, and its name goes
            // into the event's source.
            StackTrace stackTrace = new StackTrace();
            string caller = stackTrace.GetFrame(1).GetMethod().Name;

            logEvent.Source = StringFactory.GetSourceString(SourceType.ToString(), caller);
            // The file write comes before storing, so if it throws, the event is neither kept nor
            // announced.
            Log(logEvent.ToString());
            LoggedEvents.Add(logEvent);

            // Subscribers hear of an event only after it has been written and stored.
            if (Logged != null)
                Logged(this, new LoggedEventArgs());
        }

        /// <summary>
        /// Returns a new list of the stored events whose Type equals the argument exactly, unlike
        /// the at-most test in Log; the stored list is not changed.
        /// </summary>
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
            return typeof(FileLogger).ToString() + " at log level " + LogLevel.ToString() + ".";
        }
    }
}
