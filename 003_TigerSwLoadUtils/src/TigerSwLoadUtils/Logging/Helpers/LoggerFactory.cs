using System;
using TigerSwLoadUtils.Logging.Interfaces;

namespace TigerSwLoadUtils.Logging.Helpers
{
    /// <summary>
    /// Creates loggers of a class given by LoggerTypes, through its public constructor.
    /// </summary>
    static class LoggerFactory
    {
        static internal ILogger CreateInstance(Type type, string sourceType, LogEventType logLevel)
        {
            return (ILogger)Activator.CreateInstance(type, sourceType, logLevel);
        }

        /// <summary>
        /// Only FileLogger has a constructor that takes a path.
        /// </summary>
        static internal ILogger CreateInstance(Type type, string sourceType, LogEventType logLevel, string logFilePath)
        {
            return (ILogger)Activator.CreateInstance(type, sourceType, logLevel, logFilePath);
        }
    }
}
