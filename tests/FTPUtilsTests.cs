/*
 * Integration tests drive FTPConnection against a Python FTP server process that serves a
 * temporary folder, and check each result both through the connection's return value and directly
 * on disk. DeviceFtpServerFixture is shared by the class: it starts the server, maps device paths
 * such as d:\x to folders under Root, and removes everything on dispose. Each test creates any
 * files it needs under Root through MakeFolder, calls one connection operation, then inspects the
 * result and the out log. The last tests reach FileDetailParser by reflection and feed it listing
 * text directly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using FTPUtils;
using FTPUtils.Utils;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs the stand-in device FTP server (stubs/device-ftp) on 127.0.0.1:21, the only port
    /// FTPConnection knows, serving a fresh folder; stops it by its process id.
    /// </summary>
    public sealed class DeviceFtpServerFixture : IDisposable
    {
        /// <summary>
        /// The server is started with the User:Password account, and Host is also the input from
        /// which the FACTORY account's password is computed below.
        /// </summary>
        public const string Host = "127.0.0.1";
        public const string User = "admin";
        public const string Password = "secret";

        /// <summary>
        /// A fresh GUID per fixture keeps separate runs from sharing files; the folder is deleted
        /// recursively in Dispose.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "ftputils-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Assigned only once a started process reports it is ready; the loop below keeps running
        /// while this is still null.
        /// </summary>
        private readonly Process m_server;

        public DeviceFtpServerFixture()
        {
            // Local maps the device path d:\bootloader to this folder, and the transfer tests
            // write there without creating it first.
            Directory.CreateDirectory(Path.Combine(Root, "d", "bootloader"));
            // The FACTORY account's password is what the stand-in OTP service gives for the host.
            string factoryPassword = TigerAuthUtils.TigerAuthUtilsFactory.GetOTPUtils("FACTORY").CreateOTP(Host);
            // Found three levels above the test output folder, so it depends on the build output
            // layout.
            string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "..", "..", "..", "stubs", "device-ftp", "device_ftp_server.py"));
            // Port 21 may be held for a while by another run: retry until it is free.
            for (int attempt = 0; m_server == null; attempt++)
            {
                // The server gets the folder to serve and two accounts as user:password pairs;
                // standard output is redirected so its first line can be read.
                var info = new ProcessStartInfo("/usr/bin/python3",
                    string.Format("\"{0}\" \"{1}\" --user {2}:{3} --user FACTORY:{4}", script, Root, User, Password, factoryPassword))
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
                Process process = Process.Start(info);
                // Standard error is drained asynchronously into an empty handler, so a server
                // writing much to it cannot block on a full pipe.
                process.ErrorDataReceived += (s, e) => { };
                process.BeginErrorReadLine();
                // Blocks until the server writes its first line, or returns null when the process
                // exits without writing one.
                string line = process.StandardOutput.ReadLine();
                // A first line starting with ready keeps this process; otherwise it sleeps 2
                // seconds and retries, and throws after the 61st failed attempt, about two minutes
                // later.
                if (line != null && line.StartsWith("ready"))
                    m_server = process;
                else if (attempt < 60)
                    Thread.Sleep(2000);
                else
                    throw new Exception("The stand-in FTP server did not start on port 21.");
            }
        }

        /// <summary>
        /// Drops the colon and turns backslashes into slashes, so d:\bootloader\x.bin becomes
        /// Root/d/bootloader/x.bin; a plain name such as upload.bin lands directly in Root.
        /// </summary>
        public string Local(string devicePath)
        {
            return Path.Combine(Root, devicePath.Replace(":", "").Replace('\\', '/'));
        }

        /// <summary>
        /// The server is killed if still running and waited for, so the folder is no longer served
        /// when Root is deleted with all its content.
        /// </summary>
        public void Dispose()
        {
            if (!m_server.HasExited)
                m_server.Kill();
            m_server.WaitForExit();
            Directory.Delete(Root, true);
        }
    }

    /// <summary>
    /// xUnit builds a new instance for each test while the fixture and its folder are shared, so
    /// folders made by earlier tests stay in place.
    /// </summary>
    public class FTPUtilsTests : IClassFixture<DeviceFtpServerFixture>
    {
        private readonly DeviceFtpServerFixture m_server;
        private readonly FTPConnection m_connection;
        /// <summary>
        /// Receives the out log of each call and is passed as the assertion message, so a failing
        /// call shows what the connection logged.
        /// </summary>
        private string m_log;

        public FTPUtilsTests(DeviceFtpServerFixture server)
        {
            m_server = server;
            // Logs in with the fixture's account and without OTP.
            m_connection = new FTPConnection(DeviceFtpServerFixture.Host, DeviceFtpServerFixture.User, DeviceFtpServerFixture.Password, false);
        }

        /// <summary>Makes d:\NAME\ on the device holding the given files; returns its device path.</summary>
        private string MakeFolder(string name, params string[] files)
        {
            Directory.CreateDirectory(m_server.Local(@"d:\" + name));
            foreach (string file in files)
            {
                // Parent folders of nested entries such as sub\deeper\c.txt are created first;
                // each file's content is its own relative name, which later tests use to check
                // size and identity.
                Directory.CreateDirectory(Path.GetDirectoryName(m_server.Local(@"d:\" + name + @"\" + file)));
                File.WriteAllText(m_server.Local(@"d:\" + name + @"\" + file), file);
            }
            // Returns the device path, not the local one, so callers append entries with
            // backslashes and go through Local when checking disk.
            return @"d:\" + name;
        }

        [Theory]
        [InlineData("admin", DeviceFtpServerFixture.Password, false, true)]
        [InlineData("admin", "wrong", false, false)]
        [InlineData("FACTORY", "unused", true, true)]
        public void CheckConnectionNeedsTheRightPassword(string user, string password, bool useOTP, bool expected)
        {
            // The fixture registers FACTORY with the password CreateOTP gives for the host, so
            // with useOTP set the third case is expected to log in even though only the fixed text
            // unused is passed.
            var connection = new FTPConnection(DeviceFtpServerFixture.Host, user, password, useOTP);
            Assert.Equal(expected, connection.CheckConnection(out m_log));
        }

        [Fact]
        public void UploadedFilesDownloadWithTheSameBytes()
        {
            // 3000 bytes of i*7 truncated to a byte, so values wrap every few steps; the local
            // file holds the same bytes reversed so the two uploads can be told apart.
            byte[] data = Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray();
            string localFile = m_server.Local("upload.bin");
            File.WriteAllBytes(localFile, data.Reverse().ToArray());

            // Both overloads are covered: bytes straight from memory and a local file path.
            Assert.True(m_connection.UploadFile(data, @"d:\bootloader\fromBytes.bin", out m_log), m_log);
            Assert.True(m_connection.UploadFile(localFile, @"d:\bootloader\fromPath.bin", out m_log), m_log);

            byte[] downloaded;
            Assert.True(m_connection.DownloadFile(out downloaded, @"d:\bootloader\fromBytes.bin", out m_log), m_log);
            Assert.Equal(data, downloaded);
            string localCopy = m_server.Local("download.bin");
            // The path download must equal the reversed data, showing it fetched fromPath.bin and
            // not fromBytes.bin.
            Assert.True(m_connection.DownloadFile(localCopy, @"d:\bootloader\fromPath.bin", out m_log), m_log);
            Assert.Equal(data.Reverse(), File.ReadAllBytes(localCopy));
        }

        [Fact]
        public void MissingFilesFailToTransfer()
        {
            byte[] downloaded;
            // A failed download is expected to leave the out array null rather than empty.
            Assert.False(m_connection.DownloadFile(out downloaded, @"d:\bootloader\missing.bin", out m_log));
            Assert.Null(downloaded);
            // The local source file does not exist; only this upload's log is checked for the not
            // found text.
            Assert.False(m_connection.UploadFile(m_server.Local("missing.bin"), @"d:\bootloader\missing.bin", out m_log));
            Assert.Contains("not found", m_log);
        }

        [Fact]
        public void DeleteRemovesAFile()
        {
            string folder = MakeFolder("delfile", "a.txt", "b.txt");
            // The sibling b.txt must survive, so deleting a file path must not widen to its
            // folder.
            Assert.True(m_connection.Delete(folder + @"\a.txt", out m_log), m_log);
            Assert.False(File.Exists(m_server.Local(folder + @"\a.txt")));
            Assert.True(File.Exists(m_server.Local(folder + @"\b.txt")));
        }

        [Fact]
        public void DeleteRemovesAFolderWithItsContent()
        {
            // Content goes two levels deep, and Delete on the folder path is expected to remove
            // the whole tree.
            string folder = MakeFolder("delfolder", "a.txt", @"sub\b.bin", @"sub\deeper\c.txt");
            Assert.True(m_connection.Delete(folder, out m_log), m_log);
            Assert.False(Directory.Exists(m_server.Local(folder)));
        }

        [Fact]
        public void DeleteWithAsteriskRemovesTheFilesWithThatExtension()
        {
            string folder = MakeFolder("delmany", "a.txt", "b.bin", @"sub\c.txt");
            // The pattern is expected to match only .txt files directly in the folder: a.txt goes,
            // while b.bin, sub and sub\c.txt stay.
            Assert.True(m_connection.Delete(folder + @"\*.txt", out m_log), m_log);
            Assert.Equal(new[] { "b.bin", "sub" }, Directory.GetFileSystemEntries(m_server.Local(folder)).Select(Path.GetFileName).OrderBy(n => n));
            Assert.True(File.Exists(m_server.Local(folder + @"\sub\c.txt")));
        }

        [Fact]
        public void DeletingAMissingFileFails()
        {
            // The folder exists but the file does not; Delete reports false instead of throwing.
            Assert.False(m_connection.Delete(@"d:\bootloader\missing.txt", out m_log));
        }

        [Fact]
        public void MkDirMakesAFolderThatExists()
        {
            // The trailing backslash marks a folder path, reported only after MkDir has made it.
            Assert.False(m_connection.Exist(@"d:\made\", out m_log));
            Assert.True(m_connection.MkDir(@"d:\made", out m_log), m_log);
            Assert.True(Directory.Exists(m_server.Local(@"d:\made")));
            Assert.True(m_connection.Exist(@"d:\made\", out m_log), m_log);
        }

        [Theory]
        [InlineData(@"d:\exist\a.txt", true)]
        [InlineData(@"d:\exist\b.txt", false)]
        [InlineData(@"d:\exist\*.txt", true)]
        [InlineData(@"d:\exist\*.bin", false)]
        [InlineData(@"d:\exist\*.gz", true)]
        public void ExistFindsFilesByNameOrExtension(string path, bool expected)
        {
            // Each case reruns MakeFolder, which only rewrites the same three files; a wildcard is
            // expected to match by extension, so *.gz finds d.tar.gz and *.bin finds nothing.
            MakeFolder("exist", "a.txt", "c.cfg", "d.tar.gz");
            Assert.Equal(expected, m_connection.Exist(path, out m_log));
        }

        [Fact]
        public void RenameGivesAFileANewName()
        {
            string folder = MakeFolder("rename", "old.txt");
            // Rename takes a full source path but only a new name in the same folder; the new file
            // must still hold old.txt as content, and renaming the old name again fails.
            Assert.True(m_connection.Rename(folder + @"\old.txt", "new.txt", out m_log), m_log);
            Assert.Equal("old.txt", File.ReadAllText(m_server.Local(folder + @"\new.txt")));
            Assert.False(m_connection.Rename(folder + @"\old.txt", "other.txt", out m_log));
        }

        [Fact]
        public void DirAndGetFileDetailsListTheFolder()
        {
            string folder = MakeFolder("listing", "file.txt", @"sub\x.txt");
            var stamp = new DateTime(2024, 3, 5, 14, 7, 9);
            // The listing is expected to report this last write time back as CreateTime.
            File.SetLastWriteTime(m_server.Local(folder + @"\file.txt"), stamp);

            string[] names;
            Assert.True(m_connection.Dir(folder, out names, out m_log), m_log);
            // Dir returns bare names in no fixed order, hence the sort.
            Assert.Equal(new[] { "file.txt", "sub" }, names.OrderBy(n => n));

            FileDetail[] details;
            Assert.True(m_connection.GetFileDetails(folder, out details, out m_log), m_log);
            FileDetail file = details.Single(d => d.Name == "file.txt");
            Assert.False(file.IsDirectory);
            // 8 is the length of file.txt, the content MakeFolder wrote into it.
            Assert.Equal(8, file.Size);
            Assert.Equal(stamp, file.CreateTime);
            Assert.True(details.Single(d => d.Name == "sub").IsDirectory);
        }

        [Theory]
        [InlineData(@"d:\bootloader\", true)]
        [InlineData(@"d:\nowhere\", false)]
        public void ChangeDirectoryNeedsAnExistingFolder(string path, bool expected)
        {
            // Only an existing folder can be entered; a missing one gives false.
            Assert.Equal(expected, m_connection.ChangeDirectory(path, out m_log));
        }

        [Theory]
        [InlineData("11-09-14  01:45PM                  396 web.config.txt", "web.config.txt", false, "2014-11-09 13:45")]
        [InlineData("03-05-24  09:07AM       <DIR>          logs", "logs", true, "2024-03-05 09:07")]
        public void WindowsStyleRecordsKeepTheirDate(string record, string name, bool isDirectory, string time)
        {
            // FileDetailParser is looked up by name, so renaming or moving it makes GetType return
            // null and the test fail with a null reference.
            var parse = typeof(FileDetail).Assembly.GetType("FTPUtils.Utils.FileDetailParser")
                .GetMethod("GetFileDetails", BindingFlags.Public | BindingFlags.Static);
            // The record is given a CRLF ending like one line of a listing; the two-digit year and
            // 12-hour clock must come out as a full time, e.g. 01:45PM as 13:45.
            var detail = ((FileDetail[])parse.Invoke(null, new object[] { record + "\r\n" })).Single();
            Assert.Equal(name, detail.Name);
            Assert.Equal(isDirectory, detail.IsDirectory);
            Assert.Equal(DateTime.Parse(time), detail.CreateTime);
        }

        /// <summary>
        /// The same reflective call as above, shared by the remaining parser tests, with the
        /// listing passed as it is.
        /// </summary>
        private static FileDetail[] ParseListing(string listing)
        {
            var parse = typeof(FileDetail).Assembly.GetType("FTPUtils.Utils.FileDetailParser")
                .GetMethod("GetFileDetails", BindingFlags.Public | BindingFlags.Static);
            return (FileDetail[])parse.Invoke(null, new object[] { listing });
        }

        [Theory]
        [InlineData("total 8\r\n-rw-r--r--   1 ftp      ftp           396 Oct 03  2004 web.config.txt\r\n", "web.config.txt", "2004-10-03")]
        [InlineData("drwxr-xr-x   2 ftp      ftp          4096 Mar  5  2024 pub\r\n", "pub", "2024-03-05")]
        public void UnixStyleListingsKeepTheirDate(string listing, string name, string time)
        {
            // Single means the leading total line must not yield an entry.
            var detail = ParseListing(listing).Single();
            Assert.Equal(name, detail.Name);
            Assert.Equal(DateTime.Parse(time), detail.CreateTime);
        }

        [Fact]
        public void DeviceStyleListingsTakeFilesOf2GBAndMore()
        {
            // 3000000000 is above the largest int, 2147483647, so Size must keep it whole; both
            // sides are compared as long.
            var details = ParseListing("big.bin 3000000000 05/03/24 14:07:09\r\nsmall.bin 396 05/03/24 14:07:09\r\n");
            Assert.Equal(new[] { 3000000000L, 396L }, details.Select(d => (long)d.Size));
        }
    }
}
