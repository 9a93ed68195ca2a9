namespace TigerAuthUtils.Interfaces
{
    /// <summary>
    /// Contract for a service that encrypts and decrypts text, reporting diagnostic messages to
    /// listeners through DebugInfoEvent.
    /// </summary>
    public interface ICryptographyUtils
    {
        event DebugInfoEventHandler DebugInfoEvent;

        /// <summary>
        /// Encrypt a string.
        /// </summary>
        string Encrypt(string s);

        /// <summary>
        /// Decrypt a string.
        /// </summary>
        string Decrypt(string s);
    }
}
