/*
 * Turns the text of an FTP LIST response into FileDetail objects. GetFileDetails splits the text
 * on '\n' and picks one format for the whole listing from the first record that looks like Unix or
 * Windows output, falling back to IED. It then sends every non-empty record through the matching
 * parser and drops "." and ".." entries. Each parser reads its date with the invariant culture; if
 * that fails, it uses a constructor without a time, so CreateTime keeps its default.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace FTPUtils.Utils
{
    /// <summary>
    /// Parses string for FTP List response
    /// </summary>
    internal static class FileDetailParser
    {
        /// <summary>
        /// "Oct 03  2004" for older entries, "Oct 03 14:05" (this year) for recent ones.
        /// </summary>
        private static readonly string[] UNIXDATEFORMAT = { "MMM d yyyy", "MMM d HH:mm" };

        /// <summary>
        /// Uses a 12-hour clock with an AM/PM designator and no space before it, e.g. "11-09-14
        /// 01:45PM". A two-digit year is mapped by the invariant calendar, so "14" becomes 2014.
        /// </summary>
        private const string WINDOWSDATEFORMAT = "MM-dd-yy hh:mmtt";

        /// <summary>
        /// Puts the day first and uses a 24-hour clock, e.g. "01/02/23 10:15:30" is 1 February
        /// 2023.
        /// </summary>
        private const string IEDDATEFORMAT = "dd/MM/yy HH:mm:ss";

        /// <summary>
        /// Parse string for file details record.
        /// Example record:
        /// 11-09-14  01:45PM                  396 web.config.txt
        /// </summary>
        /// <param name="dataRecord">file record string</param>
        private static FileDetail ParseFileDetailFromWindowsStyleRecord(string dataRecord)
        {
            var trimmedDataRecord = dataRecord.Trim();

            // MM-dd-yy 
            var dateString = trimmedDataRecord.Substring(0, 8);
            // Fixed widths: the date takes exactly 8 characters and the time exactly 7. Trimming
            // between the cuts absorbs the run of spaces in between.
            trimmedDataRecord = trimmedDataRecord.Substring(8, trimmedDataRecord.Length - 8).Trim();

            // hh:mmtt
            var timeString = trimmedDataRecord.Substring(0, 7);
            trimmedDataRecord = trimmedDataRecord.Substring(7, trimmedDataRecord.Length - 7).Trim();

            // For the example record this gives "11-09-14 01:45PM", which matches
            // WINDOWSDATEFORMAT.
            var dateTimeString = dateString + " " + timeString;

            DateTime modifyTime;
            var dateTimeParsed = DateTime.TryParseExact(dateTimeString, WINDOWSDATEFORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out modifyTime);

            bool isDirectory;
            long size = 0;
            // Directory records have the "<DIR>" marker where file records have a size.
            // Directories therefore keep size 0.
            if (trimmedDataRecord.Substring(0, 5) == "<DIR>")
            {
                isDirectory = true;
                trimmedDataRecord = trimmedDataRecord.Substring(5, trimmedDataRecord.Length - 5).Trim();
            }
            else
            {
                // Takes the size column, then drops it and the single space after it.
                long.TryParse(trimmedDataRecord.Substring(0, trimmedDataRecord.IndexOf(' ')), out size);
                trimmedDataRecord = trimmedDataRecord.Remove(0, trimmedDataRecord.IndexOf(' ') + 1);
                isDirectory = false;
            }

            // What remains is the name, spaces included. For the example record, size is 396 and
            // the name is "web.config.txt".
            var name = trimmedDataRecord;

            if (dateTimeParsed)
            {
                return new FileDetail(isDirectory, modifyTime, name, size);
            }
            else
            {
                return new FileDetail(isDirectory, name, size);
            }
        }

        /// <summary>
        /// Parse string for file details record.
        /// Example record:
        /// drwxr-xr-x   2 ftp      ftp              4096 Oct 03  2004 pub
        /// </summary>
        /// <param name="dataRecord">file record string</param>
        private static FileDetail ParseFileDetailFromUnixStyleRecord(string dataRecord)
        {
            var trimmedDataRecord = dataRecord.Trim();

            var flags = trimmedDataRecord.Substring(0, 10);
            var isDirectory = flags[0] == 'd';
            // Skips the 10 flag characters plus the one separator after them.
            trimmedDataRecord = trimmedDataRecord.Substring(11).Trim();

            // The first skipped field is the link count. The later skipped field is the size, so
            // Unix entries always have Size 0.
            CutSubstringFromStringWithTrim(ref trimmedDataRecord, ' ', 0); //skip one part
            var owner = CutSubstringFromStringWithTrim(ref trimmedDataRecord, ' ', 0);
            var group = CutSubstringFromStringWithTrim(ref trimmedDataRecord, ' ', 0);
            CutSubstringFromStringWithTrim(ref trimmedDataRecord, ' ', 0); //skip one part
            // The search for the space ending the date starts at index 8, so the spaces inside the
            // date are passed over. In "Oct 03  2004 pub" the next space is at 12, giving "Oct 03
            // 2004". "Oct 03 14:05 pub" likewise gives "Oct 03 14:05".
            var dateString = CutSubstringFromStringWithTrim(ref trimmedDataRecord, ' ', 8);

            DateTime modifyTime;
            // AllowWhiteSpaces accepts the double space of the padded year form. The array lets
            // either the year form or the time form match.
            var dateTimeParsed = DateTime.TryParseExact(dateString, UNIXDATEFORMAT, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out modifyTime);

            var name = trimmedDataRecord;

            if (dateTimeParsed)
            {
                return new FileDetail(flags, owner, group, isDirectory, modifyTime, name);
            }
            else
            {
                return new FileDetail(flags, owner, group, isDirectory, name);
            }
        }

        /// <summary>
        /// Guess FTP List response format by analysing its records
        /// </summary>
        private static FileListStyle GuessFileListStyle(string[] dataRecords)
        {
            foreach (var dataRecord in dataRecords)
            {
                // Records are tested in order, and the first one that looks like a Unix permission
                // string or an MM-dd-yy date decides the style of the whole listing. A line such
                // as "total 12" matches neither and is passed over.
                if (dataRecord.Length > 10
                    && Regex.IsMatch(dataRecord.Substring(0, 10), "(-|d)(-|r)(-|w)(-|x)(-|r)(-|w)(-|x)(-|r)(-|w)(-|x)"))
                {
                    return FileListStyle.Unix;
                }
                else if (dataRecord.Length > 8
                         && Regex.IsMatch(dataRecord.Substring(0, 8), "[0-9][0-9]-[0-9][0-9]-[0-9][0-9]"))
                {
                    return FileListStyle.Windows;
                }
            }

            // Default to IED
            return FileListStyle.IED;
        }

        /// <summary>
        /// Returns the text before the first occurrence of the character at or after startIndex. It
        /// replaces the ref argument with the rest of the string, trimmed, so consecutive calls
        /// walk through space-separated columns. The separator must be present, or Substring
        /// throws.
        /// </summary>
        private static string CutSubstringFromStringWithTrim(ref string trimmedDataRecord, char character, int startIndex)
        {
            var resultString = string.Empty;

            var index = trimmedDataRecord.IndexOf(character, startIndex);

            resultString = trimmedDataRecord.Substring(0, index);
            trimmedDataRecord = trimmedDataRecord.Substring(index).Trim();

            return resultString;
        }

        public static FileDetail[] GetFileDetails(string datastring)
        {
            var result = new List<FileDetail>();

            // Lines ending in "\r\n" keep the '\r' here; each parser trims it away.
            var dataRecords = datastring.Split('\n');
            var fileListStyle = GuessFileListStyle(dataRecords);
            
            foreach (var dataRecord in dataRecords)
            {
                if (fileListStyle != FileListStyle.Unknown && dataRecord != "")
                {
                    // This placeholder is what remains if no case matches, and its ".." name makes
                    // the filter below discard it.
                    var fileDetail = new FileDetail("..");
                    switch (fileListStyle)
                    {
                        case FileListStyle.Unix:
                            // A summary line such as "total 12" is no record.
                            if (dataRecord.StartsWith("total ")) { continue; }
                            fileDetail = ParseFileDetailFromUnixStyleRecord(dataRecord);
                            break;
                        case FileListStyle.Windows:
                            fileDetail = ParseFileDetailFromWindowsStyleRecord(dataRecord);
                            break;
                        case FileListStyle.IED:
                            fileDetail = ParseFileDetailFromIEDStyleRecord(dataRecord);
                            break;
                    }

                    // Remove annoying directory listings.
                    if (fileDetail.Name != "." && fileDetail.Name != "..")
                    {
                        result.Add(fileDetail);
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Expects name, size or "&lt;DIR&gt;", date and time as space-separated fields. Indexing
        /// parts[0] to parts[3] throws when fewer than four remain.
        /// </summary>
        private static FileDetail ParseFileDetailFromIEDStyleRecord(string dataRecord)
        {
            // Assume IED FTP servers only use these next three fields in their data records. Some only use two spaces in between the size and the file/directory name, thus, the three entries in FileDetail may not all be populated. This may need to be amended as we run into different FTP server implementations.

            string name = string.Empty;
            bool isDirectory = false;
            long size = 0;

            string[] dataRecordParts = dataRecord.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Handles the case where the size runs straight into the date. The last 8 characters
            // are taken as the date and the rest as the size: "data.txt 51201/02/23 10:15:30"
            // becomes "data.txt", "512", "01/02/23", "10:15:30".
            if (dataRecordParts.Length == 3)
            {
                var namePart = dataRecordParts[0];
                var sizePart = dataRecordParts[1].Substring(0, dataRecordParts[1].Length - 8);
                var datePart = dataRecordParts[1].Substring(dataRecordParts[1].Length - 8);
                var timePart = dataRecordParts[2];
                dataRecordParts = new[] { namePart, sizePart, datePart, timePart };
            }

            List<string> parts = new List<string>();

            foreach (string part in dataRecordParts)
            {
                if (!string.IsNullOrEmpty(part))
                {
                    parts.Add(part);
                }
            }

            name = parts[0];

            if (parts[1] == "<DIR>") { isDirectory = true; }
            else
            {
                isDirectory = false;
                // Unlike the Windows parser, a size that is not an integer is an error here rather
                // than being left at 0.
                if (!long.TryParse(parts[1], out size))
                {
                    throw new Exception(String.Format("{0} is not a valid size (integer)!", parts[1]));
                }
            }

            DateTime modifyTime;

            var dateTimeString = parts[2] + " " + parts[3];
            var dateTimeParsed = DateTime.TryParseExact(dateTimeString, IEDDATEFORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out modifyTime);

            if (dateTimeParsed)
            {
                return new FileDetail(isDirectory, modifyTime, name, size);
            }
            else
            {
                return new FileDetail(isDirectory, name, size);
            }
        }
    }
}
