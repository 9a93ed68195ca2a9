/*
 * Maps a LoggerType value to the matching class for the debug, command-line and file loggers; any
 * other value throws ArgumentNullException.
 */
using System;

namespace TigerSwLoadUtils.Logging.Loggers
{
    class LoggerTypes
    {
        internal static Type GetType(LoggerType loggerType)
        {
            if (loggerType == LoggerType.DebugLogger)
                return typeof(DebugLogger);
            else if (loggerType == LoggerType.CommandLineLogger)
                return typeof(CommandLineLogger);
            else if (loggerType == LoggerType.FileLogger)
                return typeof(FileLogger);
            else
                throw new ArgumentNullException("LoggerType can not be null!");
        }
    }
}
