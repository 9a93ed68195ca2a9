/*
 * EventArgs subclass that adds no data or behaviour of its own.
 */
using System;
namespace TigerSwLoadUtils.Logging.Helpers
{
    public class LoggedEventArgs : EventArgs
    {
        public LoggedEventArgs()
        {
        }
    }
}
