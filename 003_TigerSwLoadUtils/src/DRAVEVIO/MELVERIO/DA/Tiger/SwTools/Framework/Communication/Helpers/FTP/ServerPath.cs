namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The current remote path. An absolute path replaces it, the parent token goes up one level
    /// and any other relative path is appended part by part.
    /// </summary>
    internal class ServerPath
    {
        private string _parent;
        private string _current;
        private char[] _separators;
        private List<string> _parts = new List<string>();

        /// <summary>
        /// Starts at the root.
        /// </summary>
        /// <param name="parent">Token for the parent directory, e.g. "..".</param>
        /// <param name="current">Token for the current directory, e.g. ".".</param>
        /// <param name="separators">Path separators; the first one is used in ToString.</param>
        internal ServerPath(string parent, string current, char[] separators)
        {
            _parent = parent;
            _current = current;
            _separators = separators;
        }

        internal void Change(string path)
        {
            // A path starting with a separator is absolute.
            if (path.IndexOfAny(_separators) == 0) _parts.Clear();

            foreach (string part in path.Split(_separators, StringSplitOptions.RemoveEmptyEntries))
            {
                if (part == _parent)
                {
                    // Going up from the root stays at the root.
                    if (_parts.Count > 0) _parts.RemoveAt(_parts.Count - 1);
                }
                else if (part != _current)
                {
                    _parts.Add(part);
                }
            }
        }

        public override string ToString()
        {
            string separator = _separators[0].ToString();
            return separator + string.Join(separator, _parts.ToArray());
        }
    }
}
