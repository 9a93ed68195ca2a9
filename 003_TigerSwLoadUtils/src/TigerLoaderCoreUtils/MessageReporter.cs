using System;

namespace TigerLoaderCoreUtils
{
    /// <summary>
    /// Tells the user about the outcome of loader runs. It is called on worker threads, so it
    /// writes to standard error instead of showing a window.
    /// </summary>
    public static class MessageReporter
    {
        /// <summary>
        /// MessageType gives the weight of a message
        /// </summary>
        public enum MessageType { Info, Warning, Error }

        /// <summary>
        /// Report writes the message with its type, e.g. "Error: Failed to run script."
        /// </summary>
        public static void Report(string message, MessageType type)
        {
            Console.Error.WriteLine(type.ToString() + ": " + message);
        }
    }
}
