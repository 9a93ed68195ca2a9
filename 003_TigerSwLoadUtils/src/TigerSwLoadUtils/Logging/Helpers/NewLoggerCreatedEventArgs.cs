/*
 * Event arguments that carry an ILogger, set once by the constructor and read-only afterwards
 * because the setter is private.
 */
using System;
using TigerSwLoadUtils.Logging.Interfaces;

namespace TigerSwLoadUtils.Logging.Helpers
{
    public class NewLoggerCreatedEventArgs : EventArgs
    {
        public NewLoggerCreatedEventArgs(ILogger logger)
        {
            Logger = logger;
        }

        public ILogger Logger { get; private set; }
    }
}
