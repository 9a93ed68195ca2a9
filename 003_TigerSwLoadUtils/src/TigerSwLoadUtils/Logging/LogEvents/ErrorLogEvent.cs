using System;
using System.Drawing;
using TigerSwLoadUtils.Logging.Helpers;
using TigerSwLoadUtils.Logging.Interfaces;
using TigerSwLoadUtils.Properties;

namespace TigerSwLoadUtils.Logging.LogEvents
{
    /// <summary>
    /// Error log event.
    /// </summary>
    public class ErrorLogEvent : ILogEvent
    {
        #region Constructors

        /// <summary> Constructor </summary>
        /// <param name="description"> Log event description. </param>
        public ErrorLogEvent(String description)
        {
            // Set through the property so LogEventTimestamp is built as well.
            Timestamp = DateTime.Now;
            Description = description;
        }

        /// <summary> Constructor </summary>
        /// <param name="description"> Log event description. </param>
        /// <param name="exception"> Exception. </param>
        public ErrorLogEvent(String description, Exception exception)
        {
            // The exception may be null; ToString checks for it.
            Timestamp = DateTime.Now;
            Description = description;
            Exception = exception;
        }

        #endregion

        #region Properties

        /// <summary> Get log event type. </summary>
        public LogEventType Type
        {
            get { return LogEventType.ERROR; }
        }

        private DateTime _timestamp;
        /// <summary> Get or set timestamp for when log event occurs. </summary>
        public DateTime Timestamp
        {
            get { return _timestamp; }
            set 
            { 
                _timestamp = value;
                // Rebuilt on every set, so it always matches Timestamp.
                LogEventTimestamp = new LogEventTimestamp(Timestamp);
            }
        }

        /// <summary> Get log variables for seperation and presentation. </summary>
        public Helpers.LogEventTimestamp LogEventTimestamp { get; private set; }

        /// <summary> Get log event description. </summary>
        public String Description { get; private set; }

        /// <summary> Exception. </summary>
        public Exception Exception { get; private set; }

        /// <summary> Get log event icon imagee. </summary>
        public Bitmap Image {
            get { return Resources.ErrorLogEventImage; }
        }

        /// <summary>
        /// The log event source.
        /// </summary>
        public String Source { get; set; }

        #endregion

        #region Methods

        /// <summary> Create string from log event specifics. </summary>
        /// <returns> The event as string. </returns>
        public override String ToString()
        {
            // Source is never set by the constructors, so a null Source prints as nothing. Only
            // the outermost exception message is added, not InnerException text.
            String str = StringFactory.GetTimestampString(Timestamp) + " " + Type + " event from " + Source + " : " + Description;
            if (Exception != null)
            {
                str += " Exception message: " + Exception.Message;
            }
            return str;
        }

        #endregion
    }
}
