using System;
using File = System.IO.File;
using Path = System.IO.Path;
using Directory = System.IO.Directory;

namespace TigerSwLoadUtils.Logging.Helpers
{
    /// <summary>
    /// String format for log event timestamp
    /// </summary>
    class LogEventTimestampFormat
    {
        internal static string Format
        {
            // Milliseconds follow a colon, not a dot. Used with the invariant culture, so each ":"
            // is a colon.
            get { return "dd.MM.yyyy HH:mm:ss:fff"; }
        }
    }
}
