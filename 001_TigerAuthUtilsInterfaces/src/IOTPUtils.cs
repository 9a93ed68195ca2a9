/*
 * Declares members that return a string from one or three string inputs, plus a debug event.
 */
namespace TigerAuthUtils.Interfaces
{
    public interface IOTPUtils
    {
        event DebugInfoEventHandler DebugInfoEvent;

        string CreateOTP(string s1);
        string CreateOTP(string s1, string s2, string s3);
    }
}
