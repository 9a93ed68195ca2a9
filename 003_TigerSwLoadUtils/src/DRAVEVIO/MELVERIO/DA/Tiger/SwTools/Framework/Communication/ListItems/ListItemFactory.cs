namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.ListItems
{
    using System;
    using System.Text.RegularExpressions;
    using System.Globalization;

    using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.ListItems;
    using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;

    /// <summary>
    /// This class creates different types of list items and fills the data.
    /// </summary>
    public static class ListItemFactory
    {
        /// <summary>
        /// Parses one MLST/MLSD line, e.g. "type=file;size=260;modify=20110713065414; notes.txt".
        /// </summary>
        public static IListItem ParseMLSxLine(string line)
        {
            IListItem listItem = null;

            if (string.IsNullOrEmpty(line))
                throw new Exception("Cannot parse empty MLST / MLSD line to IListItem!");

            line = line.Trim();

            char[] _delimiter = new char[] { ';' };
            char[] _attributedelimiter = new char[] { '=' };

            string[] values = line.Split(_delimiter);
            // The name is whatever follows the last semicolon, so a name that itself contains ';'
            // is cut at its last one.
            string name = values[values.Length - 1].Trim();
            long size = 0;
            // Kept until the loop ends, as the modify fact may come before the type fact.
            DateTime modified = DateTime.MinValue;

            foreach (var value in values)
            {
                var _values = value.Split(_attributedelimiter);
                // Only key=value pairs count as facts. The name part is skipped, and so is any
                // fact whose value contains '='.
                if (_values.Length == 2)
                {
                    if (_values[0].ToUpperInvariant() == "TYPE")
                    {
                        // Only the exact lowercase value file gives a File. Any other type value,
                        // such as dir or cdir, becomes a Directory.
                        if (_values[1] == "file")
                            listItem = new ListItems.File();
                        else
                            listItem = new ListItems.Directory();
                    }
                    else if (_values[0].ToUpperInvariant() == "MODIFY")
                    {
                        // MLST response has MODIFY=19770617204800.333;Fri, 17 Jun 1977 20:48:00 GMT; 
                        // MLSD response has MODIFY=20110713065414;
                        int separatorIndex = _values[1].IndexOf("."); // remove the .333.
                        if (separatorIndex > 0)
                            _values[1] = _values[1].Remove(separatorIndex);

                        // AssumeUniversal treats the stamp as UTC and returns it converted to
                        // local time, e.g. 20110713065414 is 06:54:14 UTC.
                        if (!DateTime.TryParseExact(_values[1], "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out modified))
                            throw new Exception(string.Format("Cannot parse string {0} to DateTime object!", _values[1]));
                    }
                    else if (_values[0].ToUpperInvariant() == "SIZE")
                        if(!long.TryParse(_values[1], out size))
                            size = 0;
                }
            }

            listItem.Name = name;
            listItem.Modified = modified;
            // Directories get no size.
            if(listItem is ListItems.File)
                listItem.SetSize(size);

            // The trimmed line is stored, not the line as received.
            listItem.RawLine = line;

            return listItem;
        }

        /// <summary>
        /// Handles both Unix ls and Windows DIR output. A leading permission string selects the
        /// Unix branch.
        /// </summary>
        public static IListItem ParseListLine(string line)
        {
            IListItem listItem = null;

            if (string.IsNullOrEmpty(line))
                throw new Exception("Cannot parse empty MLST / MLSD line to IListItem!");

            string name = string.Empty;
            long size = 0;
            DateTime modified;

            // Matches a type letter followed by three rwx triplets, e.g. drwxr-xr-x, -rw-r--r-- or
            // lrwxrwxrwx (a link, listed as a file).
            if (Regex.IsMatch(line, "^[dl-]([r-][w-][x-]){3}"))
            {
                // Unix LS
                name = line.Substring(49);

                if (line.Substring(0, 1) == "d")
                {
                    listItem = new ListItems.Directory();
                }
                else
                {
                    listItem = new ListItems.File();
                    // Bug 14003: Added try/catch for integer cast due to line parse errors
                    if (!long.TryParse(line.Substring(22, 13).Trim(), out size))
                        size = 0;
                }

                // The 12 characters hold "Jul 13 06:54" (this year) or "Jul 13  2010".
                modified = DateTime.ParseExact(line.Substring(36, 12), new string[] { "MMM d HH:mm", "MMM d yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces);
            }
            else
            {
                // Windows LS
                string[] values = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                // With three parts, the middle one is split two characters before its first '/',
                // giving the four parts the code below expects.
                if (values.Length == 3)
                {
                    // Bug 14456: Sometimes server replies an additional whitespace between the date and time like the one below.
                    // 07/12/2011 02:05 AM  <DIR>          hps.release
                    string date = values[1].Substring(0, values[1].IndexOf("/") - 2);
                    string time = values[1].Substring(values[1].IndexOf("/") - 2);

                    values = new string[] { values[0], date, time, values[2] };
                }

                // A 12-hour time such as "04:37 AM" is joined into one part, giving the same four
                // parts as a line with a 24-hour time.
                if (values.Length == 5 && values[0].Contains("/"))
                    values = new string[] { values[0], values[1] + " " + values[2], values[3], values[4] };

                // Bug 14457: FTP list view content doesn't appear sometimes, some lines in the content couldn't be parsed.
                // There are cases the server replies a line starts with date and time instead of size and name. Shown as follows:
                // 07/14/2011  04:37 AM               260 release_notes.txt
                string itemName = string.Empty;
                string dateTime = string.Empty;
                string sizeOrDir = string.Empty;

                // A '/' in the first part means the line starts with the date, so the name and
                // size are read from the other end.
                if (values[0].Contains("/"))
                {
                    itemName = values[3];
                    dateTime = string.Format("{0} {1}", values[0], values[1]);
                    sizeOrDir = values[2];
                }
                else
                {
                    itemName = values[0];
                    dateTime = string.Format("{0} {1}", values[2], values[3]);
                    sizeOrDir = values[1];
                }

                // Date and time that match neither d/M/y HH:mm:ss nor the month-first M/d/yyyy h:mm tt
                // give DateTime.MinValue instead of an error.
                if (!DateTime.TryParseExact(dateTime, new string[] { "d/M/y HH:mm:ss", "M/d/yyyy h:mm tt" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out modified))
                {
                    modified = DateTime.MinValue;
                }

                if (sizeOrDir == "<DIR>")
                {
                    listItem = new ListItems.Directory();
                    name = itemName;
                }
                else
                {
                    listItem = new ListItems.File();
                    name = itemName;

                    // A non-numeric size gives 0.
                    if (!long.TryParse(sizeOrDir, out size))
                        size = 0;
                }
            }

            listItem.Name = name;
            // Directories keep no size.
            if (listItem is File)
                listItem.SetSize(size);
            listItem.Modified = modified;

            listItem.RawLine = line;

            return listItem;
        }
    }
}
