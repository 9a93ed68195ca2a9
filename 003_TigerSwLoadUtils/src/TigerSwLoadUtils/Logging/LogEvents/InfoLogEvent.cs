/*
 * An informational log entry that stamps itself with the local time when it is created. It renders
 * as one line of time, type, source and description, with the exception message added when there
 * is one.
 */
using System;

using TigerSwLoadUtils.Logging.Interfaces;
using TigerSwLoadUtils.Logging.Helpers;
using TigerSwLoadUtils.Properties;

namespace TigerSwLoadUtils.Logging.LogEvents
{
    public class InfoLogEvent : ILogEvent
    {
        public InfoLogEvent(String description)
        {
            this.Timestamp = DateTime.Now;
            this.Description = description;
        }

        #region Properties

        private DateTime _timestamp;

        public LogEventType Type
        {
            get { return LogEventType.INFO; }
        }

        public DateTime Timestamp
        {
            get
            {
                return _timestamp;
            }
            // Rebuilds LogEventTimestamp on every assignment, so the two timestamp views never
            // drift apart; the constructor relies on this by setting Timestamp through the
            // property.
            set
            {
                _timestamp = value;
                this.LogEventTimestamp = new LogEventTimestamp(this.Timestamp);
            }
        }

        public LogEventTimestamp LogEventTimestamp { get; private set; }

        public String Description { get; private set; }

        public System.Exception Exception { get; private set; }

	    public System.Drawing.Bitmap Image
	    {
            get { return Resources.InfoLogEventImage; }
	    }

        /// <summary>
        /// Can be set after construction; if it is left null, ToString shows nothing between "from"
        /// and the colon.
        /// </summary>
        public String Source { get; set; }

        #endregion

        public override String ToString()
        {
            String info = StringFactory.GetTimestampString(Timestamp) + " " + Type + " event from " + Source + " : " + Description;
            if (Exception != null) info += " Exception message: " + Exception.Message;

            return info;
        }
    }
}
