using System;
using System.Globalization;
using System.Windows.Forms;
using File = System.IO.File;
using Path = System.IO.Path;
using Directory = System.IO.Directory;

namespace TigerSwLoadUtils.Logging.Helpers
{
    /// <summary>
    /// Typedef of log event timestamp
    /// </summary>
    public class LogEventTimestamp : IComparable
    {
        /// <summary>
        /// Creates a new LogEventTimestamp from a given timestamp
        /// </summary>
        /// <param name="timestamp">DateTime</param>
        public LogEventTimestamp(DateTime timestamp)
        {
            Timestamp = timestamp;
        }

        /// <summary>
        /// Get timestamp string from object timestamp
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Milliseconds are shown, so events within the same second still get different text.
            // The invariant culture keeps each ":" a colon, as XmlFactory reads saved logs back.
            return Timestamp.ToString(LogEventTimestampFormat.Format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Compares the DateTime values, not the text. Day-first text would sort across months and
        /// years in the wrong order. Any argument that is not a LogEventTimestamp, including null,
        /// throws.
        /// </summary>
        public int CompareTo(Object obj)
        {
            LogEventTimestamp time = (LogEventTimestamp) obj;
            return this.Timestamp.CompareTo(time.Timestamp);
        }

        /// <summary>
        /// Gets the timestamp as DateTime
        /// </summary>
        public DateTime Timestamp { get; private set; }
    }
}
