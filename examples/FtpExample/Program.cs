/*
 * Runs four FTPConnection calls in a fixed order: check the connection, upload, list the folder,
 * download. Each call returns success and fills a log that is printed at once. The first failure
 * ends the program with exit code 1, and a wrong argument count gives 2.
 */
using System;
using System.IO;
using FTPUtils;
using FTPUtils.Utils;

namespace FtpExample
{
    /// <summary>
    /// Connects to a device's FTP server, uploads a local file to d:\bootloader\, lists the folder
    /// with details and downloads the file back next to the original.
    ///   FtpExample.exe HOST USER PASSWORD LOCALFILE
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.WriteLine("usage: FtpExample.exe HOST USER PASSWORD LOCALFILE");
                return 2;
            }
            string localFile = Path.GetFullPath(args[3]);
            string remoteFolder = @"d:\bootloader\";
            // The remote name keeps only the local file name, so C:\tmp\app.bin goes to
            // d:\bootloader\app.bin.
            string remoteFile = remoteFolder + Path.GetFileName(localFile);
            string log;

            FTPConnection connection = new FTPConnection(args[0], args[1], args[2], false);

            bool ok = connection.CheckConnection(out log);
            Console.Write(log);
            if (!ok)
                return 1;

            ok = connection.UploadFile(localFile, remoteFile, out log);
            Console.Write(log);
            if (!ok)
                return 1;

            FileDetail[] details;
            ok = connection.GetFileDetails(remoteFolder, out details, out log);
            Console.Write(log);
            if (!ok)
                return 1;
            Console.WriteLine("Contents of " + remoteFolder + ":");
            foreach (FileDetail detail in details)
            {
                Console.WriteLine("  {0,-30} {1,10} {2:yyyy-MM-dd HH:mm:ss}",
                    detail.Name, detail.IsDirectory ? "<DIR>" : detail.Size.ToString(), detail.CreateTime);
            }

            // The ".downloaded" suffix keeps the download from overwriting the local original it
            // is compared with.
            string copy = localFile + ".downloaded";
            ok = connection.DownloadFile(copy, remoteFile, out log);
            Console.Write(log);
            if (!ok)
                return 1;
            // Equal Base64 strings mean equal byte contents, so exit code 0 requires an exact
            // byte-for-byte match.
            bool same = Convert.ToBase64String(File.ReadAllBytes(localFile)) == Convert.ToBase64String(File.ReadAllBytes(copy));
            Console.WriteLine("Downloaded to " + copy + (same ? ": same bytes as the original." : ": DIFFERENT bytes!"));
            return same ? 0 : 1;
        }
    }
}
