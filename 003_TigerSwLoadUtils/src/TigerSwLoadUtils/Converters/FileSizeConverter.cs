/*
 * Formats a byte count as text, picking the largest 1024-based unit the value reaches and rounding
 * to two decimals.
 */
using System;

namespace TigerSwLoadUtils.Converters
{
    /// <summary>
    /// Converts byte counts to readable file size strings.
    /// </summary>
    public static class FileSizeConverter
    {
        public static String ToFileSize(int source)
        {
            return ToFileSize(Convert.ToInt64(source));
        }

        public static String ToFileSize(long source)
        {
            double size = Convert.ToDouble(source);

            // Checks run from the largest unit down: 1536 gives 1536/1024 = 1.5 KB, while 1023 or
            // any negative value falls through to Bytes.
            if (size >= Math.Pow(1024, 3))
                return Math.Round(size / Math.Pow(1024, 3), 2) + " GB";
            else if (size >= Math.Pow(1024, 2))
                return Math.Round(size / Math.Pow(1024, 2), 2) + " MB";
            else if (size >= 1024)
                return Math.Round(size / 1024, 2) + " KB";
            else
                return size + " Bytes";
        }
    }
}
