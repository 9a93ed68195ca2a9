using System;
using File = System.IO.File;
using Path = System.IO.Path;
using Directory = System.IO.Directory;

namespace TigerSwLoadUtils.Logging.Helpers
{
    /// <summary>
    /// String format typedefinitions
    /// </summary>
    class StringFactory
    {
        /// <summary>
        /// Static function to get string timestamp presentation
        /// </summary>
        static internal String GetTimestampString(DateTime timestamp)
        {
            // Gives day-first, 24-hour text to the second, without the milliseconds of
            // LogEventTimestampFormat. ":" is the current culture's time separator, not a literal
            // colon.
            return timestamp.ToString("dd.MM.yyyy HH:mm:ss");
        }

        /// <summary>
        /// Static function to return string presentation of source combined from calling method source, i.e. form loadin event and called method information, i.e. connect swu
        /// </summary>
        static internal String GetSourceString(string sourceType, string callingMethod)
        {
            // Joins the two parts with a dot, for example "MainForm" and "Connect" give
            // "MainForm.Connect". A null part adds nothing.
            return sourceType + "." + callingMethod;
        }
    }
}
