/*
 * Converts a list of loggers to and from an XML document. The document has a Log root and an
 * ILoggers element, with one ILogger element per logger and that logger's events under ILogEvents.
 * ConvertToXmlData walks every logger and uses FillXmlData to write each event's attributes and
 * its optional Exception child. ConvertToILoggers reverses this by selecting the same paths,
 * rebuilding each logger through LoggerFactory and each event through ConvertToILogEvent. On
 * reading, only the exception message and source come back; target site, stack trace and data are
 * written but not read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using TigerSwLoadUtils.Lists;
using TigerSwLoadUtils.Logging.Interfaces;
using TigerSwLoadUtils.Logging.LogEvents;
using TigerSwLoadUtils.Logging.Loggers;
using System.Collections;

namespace TigerSwLoadUtils.Logging.Helpers
{
    internal class XmlFactory
    {
        #region Constants

        /// <summary>
        /// XML freindly values for properties
        /// </summary>
        private const string LOG = "Log";

        /// <summary>
        /// Names of the element and attributes that describe each logger. ConvertToILoggers reads
        /// back these same names, so renaming one stops files written earlier from loading.
        /// </summary>
        private const string ILOGGERS = "ILoggers";
        private const string ILOGGER = "ILogger";
        private const string TYPE = "Type";
        private const string LOGLEVEL = "LogLevel";
        private const string SOURCETYPE = "SourceType";

        /// <summary>
        /// Names for each event and its exception. The path strings in ConvertToILoggers spell out
        /// Log, ILoggers, ILogger, ILogEvents and ILogEvent literally, so they must stay equal to
        /// these constants.
        /// </summary>
        private const string ILOGEVENTS = "ILogEvents";
        private const string ILOGEVENT = "ILogEvent";
        private const string TIMESTAMP = "Timestamp";
        private const string DESCRIPTION = "Description";
        private const string EXCEPTION = "Exception";
        private const string MESSAGE = "Message";
        private const string SOURCE = "Source";
        private const string TARGETSITE = "TargetSite";
        private const string DATAS = "Datas";
        private const string DATA = "Data";
        private const string KEY = "Key";
        private const string VALUE = "Value";
        private const string STACKTRACE = "StackTrace";

        #endregion

        #region Internal methods

        /// <summary>
        /// Writes Type, Timestamp, Description and Source as attributes of the given element. Only
        /// when the event has an exception does it append one Exception child, created from the
        /// same document. The ref parameters are never reassigned; the element and document are
        /// changed in place.
        /// </summary>
        internal static void FillXmlData(ILogEvent loggedEvent, ref XmlElement xmlElement, ref XmlDocument xmlDocument)
        {
            xmlElement.SetAttribute(XmlFactory.TYPE, loggedEvent.Type.ToString());
            // The stored text comes from LogEventTimestamp.ToString. ConvertToILogEvent parses it
            // with LogEventTimestampFormat.Format, so both must use the same pattern for
            // timestamps to survive a round trip.
            xmlElement.SetAttribute(XmlFactory.TIMESTAMP, loggedEvent.LogEventTimestamp.ToString());
            xmlElement.SetAttribute(XmlFactory.DESCRIPTION, loggedEvent.Description);
            xmlElement.SetAttribute(XmlFactory.SOURCE, loggedEvent.Source);
            if (loggedEvent.Exception != null)
            {
                XmlElement exceptionElementParent, dataParentElement;
                exceptionElementParent = xmlDocument.CreateElement(XmlFactory.EXCEPTION);
                exceptionElementParent.SetAttribute(XmlFactory.MESSAGE, loggedEvent.Exception.Message);
                // Source, TargetSite and StackTrace are written only when present, so code reading
                // the Exception element must treat each of these attributes as possibly absent.
                if(!string.IsNullOrEmpty(loggedEvent.Exception.Source))
                    exceptionElementParent.SetAttribute(XmlFactory.SOURCE, loggedEvent.Exception.Source);
                if(loggedEvent.Exception.TargetSite != null)
                    exceptionElementParent.SetAttribute(XmlFactory.TARGETSITE, loggedEvent.Exception.TargetSite.ToString());
                if (!string.IsNullOrEmpty(loggedEvent.Exception.StackTrace))
                    exceptionElementParent.SetAttribute(XmlFactory.STACKTRACE, loggedEvent.Exception.StackTrace);
                // A Datas element is added only for a non-empty Data dictionary. Each entry
                // becomes a Data element whose Key or Value attribute is left out when null, and
                // both are stored as their ToString text.
                if (loggedEvent.Exception.Data != null && loggedEvent.Exception.Data.Count > 0)
                {
                    dataParentElement = xmlDocument.CreateElement(XmlFactory.DATAS);
                    foreach (DictionaryEntry data in loggedEvent.Exception.Data)
                    {
                        XmlElement dataElement = xmlDocument.CreateElement(XmlFactory.DATA);
                        if(data.Key != null)
                            dataElement.SetAttribute(XmlFactory.KEY, data.Key.ToString());
                        if (data.Value != null)
                            dataElement.SetAttribute(XmlFactory.VALUE, data.Value.ToString());
                        dataParentElement.AppendChild(dataElement);
                    }
                    exceptionElementParent.AppendChild(dataParentElement);
                }
                xmlElement.AppendChild(exceptionElementParent);
            }
        }

        /// <summary>
        /// Rebuilds one event from an ILogEvent node. The Type, Timestamp, Description and Source
        /// attributes are read without null checks, so a node missing any of them throws a
        /// NullReferenceException. Enum.Parse throws for a type name that LogEventType does not
        /// define.
        /// </summary>
        internal static ILogEvent ConvertToILogEvent(XmlNode node)
        {
            LogEventType logEventType = (LogEventType)Enum.Parse(typeof(LogEventType), node.Attributes[XmlFactory.TYPE].Value);
            Type type = LogEventTypes.GetType(logEventType);
            DateTime timestamp;
            // The text is read in LogEventTimestampFormat.Format with the invariant culture, or else
            // with the current culture, under which an older file may have been written.
            if (!DateTime.TryParseExact(node.Attributes[XmlFactory.TIMESTAMP].Value, LogEventTimestampFormat.Format, CultureInfo.InvariantCulture, DateTimeStyles.None, out timestamp))
                DateTime.TryParseExact(node.Attributes[XmlFactory.TIMESTAMP].Value, LogEventTimestampFormat.Format, CultureInfo.CurrentCulture, DateTimeStyles.None, out timestamp);
            string description = node.Attributes[XmlFactory.DESCRIPTION].Value;
            string source = node.Attributes[XmlFactory.SOURCE].Value;
            Exception exception = null;
            XmlNode exceptionNode = node.SelectSingleNode(XmlFactory.EXCEPTION);
            if (exceptionNode != null)
            {
                // Only the message, and the source when it is present, are restored. The result is
                // a plain Exception, whatever exception type was originally logged.
                exception = new Exception(exceptionNode.Attributes[XmlFactory.MESSAGE].Value);
                if (exceptionNode.Attributes[XmlFactory.SOURCE] != null)
                    exception.Source = exceptionNode.Attributes[XmlFactory.SOURCE].Value;
            }
            // The factory overload is chosen by whether an Exception element was found. Events
            // without one go through the single-argument overload.
            ILogEvent result = null;
            if (exception == null)
            {
                result = LogEventFactory.CreateInstance(type, description);
            }
            else
            {
                result = LogEventFactory.CreateInstance(type, description, exception);
            }
            // Timestamp and Source are assigned after creation, replacing what the constructor
            // set. For example, DebugLogEvent's constructor sets DateTime.Now, which is
            // overwritten here with the stored time.
            result.Timestamp = timestamp;
            result.Source = source;
            return result; 
        }

        /// <summary>
        /// Builds a new document each call. For two loggers with three and zero events, it yields
        /// two ILogger elements, the second with an empty ILogEvents child. An empty list still
        /// gives a Log root with an empty ILoggers element.
        /// </summary>
        internal static XmlDocument ConvertToXmlData(List<ILogger> loggers)
        {
            XmlDocument xmlData = new XmlDocument();
            XmlElement log = xmlData.CreateElement(XmlFactory.LOG);
            XmlElement iLoggers = xmlData.CreateElement(XmlFactory.ILOGGERS);
            foreach (ILogger logger in loggers)
            {
                XmlElement iLogger = xmlData.CreateElement(XmlFactory.ILOGGER);
                // Values are stored as ToString text. Type and LogLevel are parsed back as enum
                // names, LogLevel as a LogEventType, while SourceType is read back as plain text.
                iLogger.SetAttribute(XmlFactory.TYPE, logger.Type.ToString());
                iLogger.SetAttribute(XmlFactory.LOGLEVEL, logger.LogLevel.ToString());
                iLogger.SetAttribute(XmlFactory.SOURCETYPE, logger.SourceType.ToString());
                XmlElement iLogEvents = xmlData.CreateElement(XmlFactory.ILOGEVENTS);
                foreach (ILogEvent loggedEvent in logger.LoggedEvents)
                {
                    XmlElement iLogEvent = xmlData.CreateElement(XmlFactory.ILOGEVENT);
                    FillXmlData(loggedEvent, ref iLogEvent, ref xmlData);
                    iLogEvents.AppendChild(iLogEvent);
                }
                iLogger.AppendChild(iLogEvents);
                iLoggers.AppendChild(iLogger);
            }
            log.AppendChild(iLoggers);
            xmlData.AppendChild(log);
            return xmlData;
        }

        /// <summary>
        /// Reads the loggers in document order from /Log/ILoggers/ILogger; a document without that
        /// path gives an empty list. A missing Type, SourceType or LogLevel attribute throws, and a
        /// single bad event stops the whole read.
        /// </summary>
        internal static List<ILogger> ConvertToILoggers(XmlDocument xmlData)
        {
            List<ILogger> loggers = new List<ILogger>();
            XmlNodeList iLoggerNodes = xmlData.SelectNodes("/Log/ILoggers/ILogger");
            foreach (XmlNode iLoggerNode in iLoggerNodes)
            {
                LoggerType loggerType = (LoggerType)Enum.Parse(typeof(LoggerType), iLoggerNode.Attributes[XmlFactory.TYPE].Value);
                Type type = LoggerTypes.GetType(loggerType);
                string sourceType = iLoggerNode.Attributes[XmlFactory.SOURCETYPE].Value;
                LogEventType minimumSeverity = (LogEventType)Enum.Parse(typeof(LogEventType), iLoggerNode.Attributes[XmlFactory.LOGLEVEL].Value);
                ILogger logger = LoggerFactory.CreateInstance(type, sourceType, minimumSeverity);
                SortableBindingList<ILogEvent> events = new SortableBindingList<ILogEvent>();
                // The relative path finds only the events under this logger node, which keeps each
                // logger's events apart.
                XmlNodeList iLogEventNodes = iLoggerNode.SelectNodes("ILogEvents/ILogEvent");
                foreach (XmlNode iLogEventNode in iLogEventNodes)
                {
                    events.Add(XmlFactory.ConvertToILogEvent(iLogEventNode));
                }
                // LoggedEvents is given the freshly built list, replacing whatever the newly
                // created logger held.
                logger.LoggedEvents = events;
                loggers.Add(logger);
            }
            return loggers;
        }

        #endregion
    }
}
