using System;
using System.Collections.Generic;
using System.Text;

namespace TigerLoaderCoreUtils
{
    /// <summary>
    /// One loader script line: a command name followed by its arguments, for example
    /// Logfile "C:\out\log.txt" or OpenFTP ftp_connection {DEFAULT} {DEFAULT}.
    /// </summary>
    public class Command
    {
        /// <summary>
        /// m_quoted remembers which arguments were written in quotes, so they are saved quoted again
        /// </summary>
        private List<bool> m_quoted = new List<bool>();

        /// <summary>
        /// Parses a script line. Arguments are separated by white space; a quoted argument keeps
        /// its spaces and loses its quotes. Other text, such as {DEFAULT}, stays as it is.
        /// </summary>
        public Command(string commandLine)
        {
            Arguments = new List<string>();
            List<string> parts = new List<string>();
            StringBuilder part = null;
            bool inQuotes = false;
            bool quoted = false;

            foreach (char c in commandLine.Trim())
            {
                if (c == '"')
                {
                    if (part == null) part = new StringBuilder();
                    inQuotes = !inQuotes;
                    quoted = true;
                }
                else if (char.IsWhiteSpace(c) && !inQuotes)
                {
                    if (part != null) { parts.Add(part.ToString()); m_quoted.Add(quoted); }
                    part = null;
                    quoted = false;
                }
                else
                {
                    if (part == null) part = new StringBuilder();
                    part.Append(c);
                }
            }
            if (part != null) { parts.Add(part.ToString()); m_quoted.Add(quoted); }

            if (parts.Count == 0) throw new Exception("Empty command line.");

            CommandName = parts[0];
            m_quoted.RemoveAt(0);
            Arguments.AddRange(parts.GetRange(1, parts.Count - 1));
        }

        /// <summary>
        /// CommandName gets the first word of the line
        /// </summary>
        public string CommandName { get; private set; }

        /// <summary>
        /// Arguments gets the arguments after the command name; changing them changes what is saved
        /// </summary>
        public List<string> Arguments { get; private set; }

        /// <summary>
        /// ToString gives the line as it is saved in a script
        /// </summary>
        public override string ToString()
        {
            StringBuilder line = new StringBuilder(CommandName);

            for (int i = 0; i < Arguments.Count; i++)
            {
                string argument = Arguments[i] ?? string.Empty;
                bool quote = (i < m_quoted.Count && m_quoted[i]) || argument.Length == 0 || argument.IndexOfAny(new char[] { ' ', '\t' }) >= 0;
                line.Append(quote ? " \"" + argument + "\"" : " " + argument);
            }

            return line.ToString();
        }
    }
}
