/*
 * Turns a LogEventType into the concrete event class that LogEventFactory creates through
 * Activator, so each severity has its own class.
 */
using System;
using TigerSwLoadUtils.Logging.Interfaces;

namespace TigerSwLoadUtils.Logging.LogEvents
{
    class LogEventTypes
    {
        /// <summary>
        /// Maps each log event type to its class. Any other value throws ArgumentException.
        /// </summary>
        internal static Type GetType(LogEventType logEventType)
        {
            switch (logEventType)
            {
                case LogEventType.FATAL: return typeof(FatalLogEvent);
                case LogEventType.ERROR: return typeof(ErrorLogEvent);
                case LogEventType.WARNING: return typeof(WarningLogEvent);
                case LogEventType.INFO: return typeof(InfoLogEvent);
                case LogEventType.DEBUG: return typeof(DebugLogEvent);
                // Reached only by a value cast from an int outside the five named members, e.g.
                // (LogEventType)7.
                default: throw new ArgumentException("Unknown log event type " + logEventType + "!");
            }
        }
    }
}
