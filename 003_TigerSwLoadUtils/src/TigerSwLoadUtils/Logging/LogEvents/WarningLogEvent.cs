/*
 * A log event of WARNING type that carries a description, an optional exception, a settable source
 * and a timestamp. Assigning Timestamp refreshes LogEventTimestamp in the same step, and the
 * constructors assign DateTime.Now through that property so both start in step. ToString builds
 * one line from the timestamp text, type, source and description, plus the exception message when
 * there is one.
 */
using System;
using System.Drawing;
using TigerSwLoadUtils.Logging.Helpers;
using TigerSwLoadUtils.Logging.Interfaces;

namespace TigerSwLoadUtils.Logging.LogEvents
{
    public class WarningLogEvent : ILogEvent
    {
        #region Private members

        private DateTime _timestamp; 

        #endregion

        #region Public properties

        public LogEventType Type
        {
            get { return LogEventType.WARNING; }
        }

        public DateTime Timestamp
        {
            get { return _timestamp; }
            set
            {
                // The field is updated first, because the new LogEventTimestamp is built from the
                // getter, which returns that field.
                _timestamp = value;
                LogEventTimestamp = new LogEventTimestamp(Timestamp);
            }
        }

        public LogEventTimestamp LogEventTimestamp { get; private set; }

        public string Description { get; private set; }

        public Exception Exception { get; private set; }

        public Bitmap Image
        {
            get { return Properties.Resources.WarningLogEventImage; }
        }

        public string Source { get; set; }

        #endregion

        #region Constructors

        public WarningLogEvent(string description)
        {
            this.Timestamp = DateTime.Now;
            this.Description = description;
        }

        public WarningLogEvent(string description, Exception exception)
        {
            this.Timestamp = DateTime.Now;
            this.Description = description;
            this.Exception = exception;
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            // A null Source or Description simply concatenates as nothing. For example, a null
            // Source gives "WARNING event from  : text".
            string result = StringFactory.GetTimestampString(this.Timestamp) + " " + this.Type + " event from " + this.Source + " : " + this.Description;
            if (Exception != null)
            {
                result += " Exception message: " + Exception.Message;
            }

            return result;
        } 

        #endregion
    }
}
