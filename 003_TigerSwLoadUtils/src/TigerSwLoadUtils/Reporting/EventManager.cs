using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using TigerSwLoadUtils.Lists;

namespace TigerSwLoadUtils.Reporting
{
    /// <summary>
    /// Holds reported events in the order they were added, and saves them to or opens them from an
    /// XML file shaped Events/Event, with an optional Exception child holding the message.
    /// </summary>
    public class EventManager
    {
        private const string EVENTS = "Events";
        private const string EVENT = "Event";
        private const string TYPE = "Type";
        private const string TIMESTAMP = "Timestamp";
        private const string SOURCE = "Source";
        private const string DESCRIPTION = "Description";
        private const string EXCEPTION = "Exception";
        private const string MESSAGE = "Message";

        private List<Event> m_events = new List<Event>();

        public void Add(Event newEvent)
        {
            m_events.Add(newEvent);
        }

        public void Clear()
        {
            m_events.Clear();
        }

        /// <summary>
        /// Returns a new list of the events of exactly this type.
        /// </summary>
        public SortableBindingList<Event> GetEvents(EventType type)
        {
            SortableBindingList<Event> events = new SortableBindingList<Event>();
            foreach (Event storedEvent in m_events)
            {
                if (storedEvent.Type == type)
                    events.Add(storedEvent);
            }
            return events;
        }

        /// <summary>
        /// Times are written in the invariant round-trip format, so they read back exactly.
        /// </summary>
        public void Save(string filepath)
        {
            XmlDocument data = new XmlDocument();
            XmlElement events = data.CreateElement(EVENTS);
            foreach (Event storedEvent in m_events)
            {
                XmlElement element = data.CreateElement(EVENT);
                element.SetAttribute(TYPE, storedEvent.Type.ToString());
                element.SetAttribute(TIMESTAMP, storedEvent.EventTimestamp.Timestamp.ToString("o", CultureInfo.InvariantCulture));
                if (storedEvent.Source != null)
                    element.SetAttribute(SOURCE, storedEvent.Source);
                element.SetAttribute(DESCRIPTION, storedEvent.Description);
                if (storedEvent.Exception != null)
                {
                    XmlElement exception = data.CreateElement(EXCEPTION);
                    exception.SetAttribute(MESSAGE, storedEvent.Exception.Message);
                    element.AppendChild(exception);
                }
                events.AppendChild(element);
            }
            data.AppendChild(events);
            data.Save(filepath);
        }

        /// <summary>
        /// Replaces the held events with those of the file. A file that cannot be read throws and
        /// leaves the held events as they were.
        /// </summary>
        public void Open(string filepath)
        {
            XmlDocument data = new XmlDocument();
            data.Load(filepath);

            List<Event> events = new List<Event>();
            foreach (XmlElement element in data.SelectNodes("/Events/Event"))
            {
                EventType type = (EventType)Enum.Parse(typeof(EventType), element.GetAttribute(TYPE));
                string source = element.HasAttribute(SOURCE) ? element.GetAttribute(SOURCE) : null;
                XmlElement exception = (XmlElement)element.SelectSingleNode(EXCEPTION);
                Event loadedEvent = exception == null
                    ? new Event(type, source, element.GetAttribute(DESCRIPTION))
                    : new Event(type, source, element.GetAttribute(DESCRIPTION), new Exception(exception.GetAttribute(MESSAGE)));
                loadedEvent.EventTimestamp = new EventTimestamp(DateTime.Parse(element.GetAttribute(TIMESTAMP), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind));
                events.Add(loadedEvent);
            }
            m_events = events;
        }
    }
}
