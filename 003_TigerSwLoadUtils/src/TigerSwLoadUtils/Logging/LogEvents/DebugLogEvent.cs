/*
 * A log event of DEBUG type that holds a description, an optional exception, a source and a
 * timestamp. Setting Timestamp also rebuilds LogEventTimestamp, so the two always agree; both
 * constructors rely on this by assigning DateTime.Now through the property. ToString joins the
 * timestamp text, type, source and description, and adds the exception message only when an
 * exception is present.
 */
using System;
using System.Drawing;
using TigerSwLoadUtils.Logging.Helpers;
using TigerSwLoadUtils.Logging.Interfaces;

namespace TigerSwLoadUtils.Logging.LogEvents
{
    public class DebugLogEvent : ILogEvent
    {
        #region Private properties

        private DateTime _timestamp; 

        #endregion

        #region Public properties

        public LogEventType Type
        {
            get { return LogEventType.DEBUG; }
        }

        public DateTime Timestamp
        {
            get { return _timestamp;}
            set 
            { 
                // The backing field must be set before LogEventTimestamp is rebuilt, because the
                // rebuild reads Timestamp back through the getter.
                _timestamp = value;
                LogEventTimestamp = new LogEventTimestamp(Timestamp);
            }
        }

        public LogEventTimestamp LogEventTimestamp { get; private set; }

        public string Description { get; private set; }

        public Exception Exception { get; private set; }

        public Bitmap Image
        {
            get { return Properties.Resources.DebugLogEventImage; }
        }

        public string Source { get; set; }

        #endregion

        #region Constructors

        public DebugLogEvent(string description)
        {
            this.Timestamp = DateTime.Now;
            this.Description = description;
        }

        public DebugLogEvent(string description, Exception exception)
        {
            this.Timestamp = DateTime.Now;
            this.Description = description;
            this.Exception = exception;
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            // A null Source adds nothing to the concatenation, leaving two spaces in a row, as in
            // "DEBUG event from  : text".
            string result = StringFactory.GetTimestampString(this.Timestamp) + " " + this.Type+ " event from " + this.Source + " : " + this.Description ;
            
            if (Exception != null)
            {
                result += " Exception message: " + Exception.Message;
            }

            return result;
        } 
        
        #endregion
    }
}
