/*
 * Holds reporting events. EventTimestamp wraps a DateTime with a fixed text format and
 * chronological ordering. Event records a type, source, description and optional exception,
 * stamped with the local time when it is created.
 */
using System;

namespace TigerSwLoadUtils.Reporting
{
    /// <summary>
    /// Helper class for EventTimestamp.
    /// </summary>
    public class EventTimestamp : IComparable
    {
        public EventTimestamp(DateTime timestamp)
        {
            this.Timestamp = timestamp;
        }

        public override String ToString()
        {
            // Gives day.month.year followed by the 24-hour time, with each part zero-padded.
            return Timestamp.ToString("dd.MM.yyyy HH:mm:ss");
        }

        #region IComparable members

        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException when obj is of some other type.
            EventTimestamp eventTimestamp = (EventTimestamp)obj;
            return Timestamp.CompareTo(eventTimestamp.Timestamp);
        }

        #endregion
        
        #region Properties
        
        public DateTime Timestamp { get; private set; }
        
        #endregion
    }

    /// <summary>
    /// Defines a LoggedEvent.
    /// </summary>
    public class Event
    {
        public Event(EventType type, String source, String description)
        {
            this.EventTimestamp = new EventTimestamp(DateTime.Now);
            this.Type = type;
            this.Source = source;
            if (!String.IsNullOrEmpty(description))
                this.Description = description;
            else
                throw new Exception("Event message cannot be null!");

            this.Exception = null;
        }

        /// <summary>
        /// Chains to the three-argument constructor, so the description check runs first; this
        /// overload then also rejects a null exception instead of leaving it null.
        /// </summary>
        public Event(EventType type, String source, String description, Exception exception)
            : this(type, source, description)
        {
            if (exception != null)
                this.Exception = exception;
            else
                throw new Exception("Event exception cannot be null!");
        }
        
        #region Properties

        /// <summary>
        /// The internal setter lets code in the same assembly replace the creation-time stamp.
        /// </summary>
        public EventTimestamp EventTimestamp { get; internal set; }

        public EventType Type { get; private set; }

        public String Source { get; private set; }

        public String Description { get; private set; }

        public Exception Exception { get; private set; }

        #endregion
    }
}
