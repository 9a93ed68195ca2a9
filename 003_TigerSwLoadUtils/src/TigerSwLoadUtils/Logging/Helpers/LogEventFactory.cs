using System;
using TigerSwLoadUtils.Logging.Interfaces;

namespace TigerSwLoadUtils.Logging.Helpers
{
    /// <summary>
    /// Creates log events of a class given by LogEventTypes, through its public constructor.
    /// </summary>
    static class LogEventFactory
    {
        static internal ILogEvent CreateInstance(Type type, string description)
        {
            return (ILogEvent)Activator.CreateInstance(type, description);
        }

        static internal ILogEvent CreateInstance(Type type, string description, Exception exception)
        {
            return (ILogEvent)Activator.CreateInstance(type, description, exception);
        }
    }
}
