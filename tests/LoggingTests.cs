/*
 * Exercises LoggingManager's per-type loggers: level filtering in file, debug and console output,
 * saving and reopening logs under a culture whose time separator is '.', and refusals when no log
 * path or no recipients are set. It also checks the mail report that the program hands to a mail
 * client, and StreamUtils retrying a locked file. The manager's settings are static, so each test
 * sets LoggerType, LogLevel and the paths right before its first GetLogger call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using TigerSwLoadUtils.IO;
using TigerSwLoadUtils.Logging;
using TigerSwLoadUtils.Logging.Interfaces;
using TigerSwLoadUtils.Logging.LogEvents;
using TigerSwLoadUtils.Logging.Loggers;
using Xunit;

namespace Tests
{
    public class LoggingTests
    {
        // LoggingManager keeps one logger per source type for the whole run, so each test logs for its own type.
        private class FileSource { }
        private class DebugSource { }
        private class ConsoleSource { }
        private class PathlessSource { }

        private static string TempFile(string extension)
        {
            // A new GUID name on every call keeps tests from writing to each other's log or save
            // files.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        }

        /// <summary>
        /// Logs one event at each of the five levels, from most to least severe, so a level cutoff
        /// keeps a prefix of this order: WARNING keeps three events and INFO keeps four.
        /// </summary>
        private static void LogOneOfEach(ILogger logger)
        {
            logger.Log(new FatalLogEvent("fatal", new InvalidOperationException("broken")));
            logger.Log(new ErrorLogEvent("error"));
            logger.Log(new WarningLogEvent("warning"));
            logger.Log(new InfoLogEvent("info"));
            logger.Log(new DebugLogEvent("debug"));
        }

        [Fact]
        public void FileLogKeepsEventsUpToItsLevelAndReopensWithTheirTimesUnderAnyCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // fi-FI writes times with '.' between hours, minutes and seconds, so the save and open
            // round trip is tested with a separator other than ':'.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fi-FI");
            try
            {
                string logFile = TempFile(".log"), saved = TempFile(".xml");
                LoggingManager.LoggerType = LoggerType.FileLogger;
                LoggingManager.LogLevel = LogEventType.WARNING;
                LoggingManager.LogFilepath = logFile;
                ILogger logger = LoggingManager.GetLogger(typeof(FileSource));
                LogOneOfEach(logger);

                Assert.Same(logger, LoggingManager.GetLogger(typeof(FileSource)));
                Assert.Equal(new[] { "fatal", "error", "warning" }, logger.LoggedEvents.Select(e => e.Description));
                // The log file holds one line per kept event, three here, which shows that the
                // INFO and DEBUG events were neither kept nor written.
                Assert.Equal(3, File.ReadAllLines(logFile).Length);

                LoggingManager.Save(saved);
                // Open returns every logger stored in the file; the one for FileSource is picked
                // out by the full name of its source type.
                ILogger reopened = LoggingManager.Open(saved).Single(l => l.SourceType == typeof(FileSource).ToString());
                Assert.Equal(LogEventType.WARNING, reopened.LogLevel);
                // Events are compared on type, description, timestamp text and source together, so
                // losing any of these in the round trip fails the test.
                Assert.Equal(logger.LoggedEvents.Select(e => e.Type + e.Description + e.LogEventTimestamp + e.Source),
                             reopened.LoggedEvents.Select(e => e.Type + e.Description + e.LogEventTimestamp + e.Source));
                Assert.Equal(logger.LoggedEvents[0].Timestamp.Date, reopened.LoggedEvents[0].Timestamp.Date);
                // The fatal event's exception comes back after reopening, at least as far as its
                // message.
                Assert.Equal("broken", reopened.LoggedEvents[0].Exception.Message);

                // A file written under this culture, whose time separator is '.', keeps its times.
                File.WriteAllText(saved, Regex.Replace(File.ReadAllText(saved), @"(Timestamp=""[\d.]+ \d\d):(\d\d):(\d\d):", "$1.$2.$3."));
                // After the colons that follow the hour, minute and second are rewritten as dots,
                // opening the file must still give the same timestamps.
                Assert.Equal(logger.LoggedEvents.Select(e => e.LogEventTimestamp.ToString()),
                             LoggingManager.Open(saved).Single(l => l.SourceType == typeof(FileSource).ToString()).LoggedEvents.Select(e => e.LogEventTimestamp.ToString()));
            }
            finally
            {
                // Restores the thread's culture even when an assertion fails, so later code on
                // this thread does not run under fi-FI.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Theory]
        [InlineData(LoggerType.DebugLogger)]
        [InlineData(LoggerType.CommandLineLogger)]
        public void OtherLoggersWriteToTheirOutputUpToTheirLevel(LoggerType type)
        {
            var console = new StringWriter();
            var trace = new StringWriter();
            TextWriter stdout = Console.Out;
            // The trace listener captures the DebugLogger's output and the swapped Console.Out
            // captures the CommandLineLogger's. Both are set up in every case, and only the writer
            // for the current logger type is checked.
            var listener = new TextWriterTraceListener(trace);
            Console.SetOut(console);
            Trace.Listeners.Add(listener);
            try
            {
                LoggingManager.LoggerType = type;
                LoggingManager.LogLevel = LogEventType.INFO;
                ILogger logger = LoggingManager.GetLogger(type == LoggerType.DebugLogger ? typeof(DebugSource) : typeof(ConsoleSource));
                LogOneOfEach(logger);
                // Flushing moves anything the listener has buffered into the StringWriter before
                // the listener is removed.
                listener.Flush();
            }
            finally
            {
                Console.SetOut(stdout);
                Trace.Listeners.Remove(listener);
            }

            string written = (type == LoggerType.DebugLogger ? trace : console).ToString();
            // At INFO level four of the five events pass, each on its own line; empty entries left
            // by a trailing newline are dropped before counting.
            Assert.Equal(4, written.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length);
            Assert.Contains("INFO event from", written);
            // The debug event's description must be absent, which shows that the level filter was
            // applied to output too.
            Assert.DoesNotContain("debug", written);
        }

        [Fact]
        public void FileLoggerWithoutALogFilepathIsRefused()
        {
            LoggingManager.LoggerType = LoggerType.FileLogger;
            LoggingManager.LogLevel = LogEventType.DEBUG;
            LoggingManager.LogFilepath = null;
            // PathlessSource is used only here, so GetLogger cannot hand back a logger that was
            // made earlier; it must throw, and its message must name LogFilePath.
            Exception refused = Assert.Throws<Exception>(() => LoggingManager.GetLogger(typeof(PathlessSource)));
            Assert.Contains("LogFilePath", refused.Message);
        }

        [Fact]
        public void SendHandsTheReportWithVersionsAndAttachmentsToTheMailClient()
        {
            // DialogSupport supplies a fresh record file for the mail client to write into. The
            // program is then run with a send command and one attachment path.
            string record = DialogSupport.NewMailRecord(), attachment = TempFile(".log");
            File.WriteAllText(attachment, "log");
            DialogSupport.RunProgram("send \"" + attachment + "\"");

            string mail = DialogSupport.ReadRecord(record);
            // The record holds one 'key: value' line per mail field, so the recipient, subject,
            // body lines (including a tab-separated version and program name) and the attachment
            // are each checked separately.
            Assert.Contains("to: support@example.com", mail);
            Assert.Contains("subject: Tiger error report", mail);
            Assert.Contains("body: This error report has been automatically generated by Tiger in ", mail);
            Assert.Contains("body: \t1.2.3.4\tCallerProgram", mail);
            Assert.Contains("attach: " + attachment, mail);
        }

        [Fact]
        public void SendWithoutRecipientsIsRefused()
        {
            string record = DialogSupport.NewMailRecord();
            LoggingManager.Recipients = null;
            // Send with null recipients throws before anything reaches the mail client, and the
            // empty record confirms that.
            Assert.Throws<Exception>(() => LoggingManager.Send("Tiger", null));
            Assert.Equal("", DialogSupport.ReadRecord(record));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void LockedFileIsRetriedUntilReleasedOrGivenUp(bool released)
        {
            string path = TempFile(".txt");
            // The holder opens the file with FileShare.None, so every other open fails until the
            // holder is disposed.
            var holder = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None);
            // When released is true the timer disposes the holder after 150 ms; otherwise the
            // timer never fires.
            var release = new Timer(_ => holder.Dispose(), null, released ? 150 : Timeout.Infinite, Timeout.Infinite);
            try
            {
                // The retry arguments 10 and 50 must span the 150 ms wait before release. With 2
                // and 50 the file is still held when GetFileStream gives up, so an IOException
                // escapes.
                if (released)
                    StreamUtils.GetFileStream(path, FileMode.Append, FileAccess.Write, FileShare.None, 10, 50).Dispose();
                else
                    Assert.Throws<IOException>(() => StreamUtils.GetFileStream(path, FileMode.Append, FileAccess.Write, FileShare.None, 2, 50));
            }
            finally
            {
                release.Dispose();
                // Disposing the holder a second time is harmless if the timer already did it, and
                // in the given-up case this is what frees the file.
                holder.Dispose();
            }
        }
    }
}
