using System;
using System.IO;
using System.Threading;

namespace TigerSwLoadUtils.IO
{
    public static class StreamUtils
    {
        /// <summary>
        /// Opens a file stream, trying again after delayMs while the file is in use elsewhere, at
        /// most retries times more. Then the last error is thrown. A missing file or folder is
        /// thrown at once.
        /// </summary>
        public static FileStream GetFileStream(string path, FileMode mode, FileAccess access, FileShare share, int retries, int delayMs)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return new FileStream(path, mode, access, share);
                }
                catch (IOException exception)
                {
                    if (attempt >= retries || exception is FileNotFoundException || exception is DirectoryNotFoundException)
                    {
                        throw;
                    }
                    Thread.Sleep(delayMs);
                }
            }
        }
    }
}
