/*
 * Log event of FATAL type that records a description, an optional exception and the moment it was
 * created. Setting Timestamp also rebuilds LogEventTimestamp from the new value, and the
 * constructors go through that setter, so the two always agree. Source is not set by any
 * constructor and must be assigned by the caller. ToString joins timestamp, type, source and
 * description, and appends the exception message when there is one.
 */
using System;
using TigerSwLoadUtils.Logging.Helpers;
using TigerSwLoadUtils.Logging.Interfaces;
using TigerSwLoadUtils.Properties;
namespace TigerSwLoadUtils.Logging.LogEvents
{
    public class FatalLogEvent: ILogEvent
    {
        private DateTime _timestamp;

        public FatalLogEvent(String description)
        {
            Timestamp = DateTime.Now;
            Description = description;
        }

        public FatalLogEvent(String description, Exception exception)
        {
            Timestamp = DateTime.Now;
            Description = description;
            Exception = exception;
        }

        public LogEventType Type
        {
            get { return LogEventType.FATAL; }
        }

        public DateTime Timestamp
        {
            get { return _timestamp; }
            set
            {
                _timestamp = value;
                LogEventTimestamp = new LogEventTimestamp(Timestamp);
            }
        }

        public LogEventTimestamp LogEventTimestamp { get; private set; }
        public String Description { get; private set; }
        public Exception Exception { get; private set; }
        public System.Drawing.Bitmap Image
        {
            get { return Resources.FatalLogEventImage; }
        }
        public String Source { get; set; }
        public override String ToString()
        {
            // An unset Source concatenates as an empty string, so the text then reads "event from
            // : " followed by the description.
            String s = StringFactory.GetTimestampString(Timestamp) + " " + Type + " event from " + Source + " : " + Description;
            if (Exception != null) s += " Exception message: " + Exception.Message;
            return s;
        }
    }
}
