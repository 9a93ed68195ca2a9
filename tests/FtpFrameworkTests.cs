/*
 * Integration and unit tests cover the FTP client framework reached through IFTP. DeviceFtpFixture
 * builds a small device tree and a self-signed certificate under a temporary root. It then starts
 * one Python FTP server per greeting and security choice on first use, each on a port the server
 * picks and prints, and Settings turns that port into FTPSettings. Tests create a session, Connect
 * before AuthenticateUser, work in c:\htdocs or in folders they make, then Disconnect; listings
 * arrive through ListReadyEvent and transfer progress through StatusEvent. The last tests check
 * listing-line parsing, a scripted one-client server and lookup tables without a device server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Enumerations;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.EventArgs;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Exceptions;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Managers;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Objects;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;
using ListItems = DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.ListItems;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Modes;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Settings;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Types;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Stand-in device FTP servers (one per greeting / certificate, on free loopback ports) over a
    /// temporary device folder: c\htdocs\index.htm, c\htdocs\language\en.txt.
    /// </summary>
    public class DeviceFtpFixture : IDisposable
    {
        /// <summary>
        /// Given to index.htm as its last write time; the listing and local explorer tests expect
        /// it back as Modified.
        /// </summary>
        public static readonly DateTime Stamp = new DateTime(2021, 3, 4, 5, 6, 7);
        public readonly string Root = Path.Combine(Path.GetTempPath(), "ftpfw-" + Guid.NewGuid().ToString("N"));
        public readonly string Cert;
        /// <summary>
        /// Maps a greeting-plus-security key to a port, so each server is started once and reused
        /// by every test of the class.
        /// </summary>
        private readonly Dictionary<string, int> _ports = new Dictionary<string, int>();
        private readonly List<Process> _servers = new List<Process>();

        public DeviceFtpFixture()
        {
            // The sizes asserted later come from these contents: 19 bytes for index.htm and 11 for
            // en.txt.
            Directory.CreateDirectory(Path.Combine(Root, "c", "htdocs", "language"));
            File.WriteAllText(Path.Combine(Root, "c", "htdocs", "index.htm"), "<html>device</html>");
            File.WriteAllText(Path.Combine(Root, "c", "htdocs", "language", "en.txt"), "Hello=Hello");
            File.SetLastWriteTime(Path.Combine(Root, "c", "htdocs", "index.htm"), Stamp);
            // One PEM file holding the private key followed by the certificate.
            Cert = Path.Combine(Root, "cert.pem");
            // Python's OpenSSL module writes an RSA key and a certificate signed with it, issued
            // by its own subject and named for the loopback host the sessions connect to, valid
            // for 86400 seconds. WaitForExit makes sure the file exists before any secure server
            // is started.
            Run("-c \"from OpenSSL import crypto; k = crypto.PKey(); k.generate_key(crypto.TYPE_RSA, 2048); c = crypto.X509(); " +
                "c.get_subject().CN = '127.0.0.1'; c.set_serial_number(1); c.gmtime_adj_notBefore(0); c.gmtime_adj_notAfter(86400); " +
                "c.set_issuer(c.get_subject()); c.set_pubkey(k); c.sign(k, 'sha256'); " +
                "open('" + Cert + "', 'wb').write(crypto.dump_privatekey(crypto.FILETYPE_PEM, k) + crypto.dump_certificate(crypto.FILETYPE_PEM, c))\"").WaitForExit();
        }

        /// <summary>
        /// Standard error is drained asynchronously, while standard output is left for the caller
        /// to read.
        /// </summary>
        private static Process Run(string arguments)
        {
            var info = new ProcessStartInfo("/usr/bin/python3", arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            Process process = Process.Start(info);
            process.BeginErrorReadLine();
            return process;
        }

        /// <summary>Port of a server with this greeting (and certificate), started on first use.</summary>
        public int Port(string greeting, bool secure = false)
        {
            // The key is the greeting followed by the flag, e.g. FTP server ready.True for a
            // secure server with that greeting.
            string key = greeting + secure;
            if (!_ports.ContainsKey(key))
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "stubs", "device-ftp", "device_ftp_server.py"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
                // Port 0 lets the server choose a free port, --cert is added only for a secure
                // server, and the greeting is what the client uses to tell server kinds apart.
                Process server = Run(string.Format("\"{0}\" \"{1}\" --user admin:secret --port 0 --greeting \"{2}\"{3}",
                    Path.Combine(dir, "stubs", "device-ftp", "device_ftp_server.py"), Root, greeting, secure ? " --cert \"" + Cert + "\"" : ""));
                _servers.Add(server);
                // Blocks for the server's first output line and parses its second space-separated
                // word as the port.
                _ports[key] = int.Parse(server.StandardOutput.ReadLine().Split(' ')[1]);
            }
            return _ports[key];
        }

        public FTPSettings Settings(string greeting, bool secure = false)
        {
            // The same settings shape is used for plain and secure servers, and only the port
            // differs between them.
            return new FTPSettings("127.0.0.1", Port(greeting, secure), 0, 5000, SecurityMode.None);
        }

        public void Dispose()
        {
            foreach (Process server in _servers)
            {
                // Each server is killed and waited for before the tree, with every uploaded and
                // downloaded file, is deleted.
                Process.GetProcessById(server.Id).Kill();
                server.WaitForExit();
            }
            Directory.Delete(Root, true);
        }
    }

    /// <summary>
    /// xUnit creates a new instance per test while sharing one DeviceFtpFixture, so files left by
    /// one test are visible to later ones.
    /// </summary>
    public class FtpFrameworkTests : IClassFixture<DeviceFtpFixture>
    {
        /// <summary>
        /// The greeting tests expect to be detected as the application server; LoggedIn uses it by
        /// default.
        /// </summary>
        private const string Application = "FTP server ready.";
        private readonly DeviceFtpFixture _device;

        public FtpFrameworkTests(DeviceFtpFixture device)
        {
            _device = device;
        }

        private IFTP LoggedIn(string greeting = Application)
        {
            // Returns a connected, logged-in session that the caller must Disconnect.
            IFTP ftp = new FTP("ftp", _device.Settings(greeting));
            ftp.Connect();
            ftp.AuthenticateUser("admin", "secret");
            return ftp;
        }

        /// <summary>
        /// Captures the entries that ListDir hands to ListReadyEvent; returns null if the event was
        /// not raised during the call, and unsubscribes so repeated calls do not stack handlers.
        /// </summary>
        private static List<IListItem> List(IFTP ftp)
        {
            List<IListItem> items = null;
            ListReadyEventHandler handler = (s, e) => items = e.Items;
            ftp.ListReadyEvent += handler;
            ftp.ListDir();
            ftp.ListReadyEvent -= handler;
            return items;
        }

        [Theory]
        [InlineData("BOOTLOADER FTP server!", ServerMode.TigerBootloaderFTPServer)]
        [InlineData(Application, ServerMode.TigerApplicationFTPServer)]
        [InlineData("Stand-in FTP server.", ServerMode.StandardFTPServer)]
        public void SessionConnectsTellsTheServerAndLogsIn(string greeting, ServerMode expected)
        {
            // The greeting alone decides the ServerMode the session reports after Connect.
            IFTP ftp = new FTP("session", _device.Settings(greeting));
            Assert.False(ftp.Online);
            ftp.Connect();
            Assert.True(ftp.Online);
            Assert.Equal(expected, ftp.Server);
            ftp.AuthenticateUser("admin", "secret");
            Assert.True(ftp.UserLoggedIn);
            // Disconnect resets both Online and UserLoggedIn.
            ftp.Disconnect();
            Assert.False(ftp.Online);
            Assert.False(ftp.UserLoggedIn);
        }

        [Fact]
        public void CommunicationManagerCreatesAndRemovesAnFtpSession()
        {
            // Sessions are registered by name: a second create with the same name throws, and
            // after RemoveCommunication the session is offline and its name can no longer be
            // looked up.
            IFTP ftp = CommunicationManager.CreateFTPCommunication("device", _device.Settings(Application));
            Assert.IsType<FTP>(ftp);
            Assert.Throws<Exception>(() => CommunicationManager.CreateFTPCommunication("device", _device.Settings(Application)));
            ftp.Connect();
            ftp.AuthenticateUser("admin", "secret");
            Assert.Same(ftp, CommunicationManager.GetCommunication("device"));
            CommunicationManager.RemoveCommunication("device");
            Assert.False(ftp.Online);
            Assert.Throws<Exception>(() => CommunicationManager.GetCommunication("device"));
        }

        [Fact]
        public void WrongPasswordIsAnUnexpectedReply()
        {
            IFTP ftp = new FTP("wrong", _device.Settings(Application));
            ftp.Connect();
            // A rejected password surfaces as a ServerReplyException of type UnexpectedReply, and
            // the session stays logged out.
            var error = Assert.Throws<ServerReplyException>(() => ftp.AuthenticateUser("admin", "wrong"));
            Assert.Equal(ServerReplyException.Type.UnexpectedReply, error.ExceptionType);
            Assert.False(ftp.UserLoggedIn);
            ftp.Disconnect();
        }

        [Fact]
        public void DirectoriesModeFeaturesSystemTypeAndLog()
        {
            IFTP ftp = LoggedIn();
            // The session starts at the server root, and the device path c:\htdocs is reported as
            // /c/htdocs.
            Assert.Equal("/", ftp.CurrentDir());
            ftp.ChangeDir(@"c:\htdocs");
            Assert.Equal("/c/htdocs", ftp.CurrentDir());
            // A relative change into language followed by the parent change brings the path back
            // to /c/htdocs.
            ftp.ChangeDir("language");
            ftp.ChangeToParentDir();
            Assert.Equal("/c/htdocs", ftp.CurrentDir());
            ftp.SetTransferMode(TransferModeEnum.Text);
            ftp.ClearLog();
            // The replies to both calls land in the log collected since ClearLog: the feature list
            // mentions UTF8, and the system type line carries the 215 code.
            ftp.GetFeatures();
            ftp.GetSystemType();
            string log = ftp.GetLog();
            Assert.Contains("UTF8", log);
            Assert.Contains("System type is 215", log);
            ftp.ClearLog();
            Assert.Equal("", ftp.GetLog());
            Assert.Throws<ServerReplyException>(() => ftp.ChangeDir("missing"));
            ftp.Disconnect();
        }

        [Fact]
        public void ListDirRaisesListReadyWithFilesAndDirectories()
        {
            IFTP ftp = LoggedIn();
            ftp.ChangeDir(@"c:\htdocs");
            List<IListItem> items = List(ftp);
            ftp.Disconnect();

            // Entries are typed: File carries size, time and an image, and Directory marks
            // folders.
            Assert.Equal(2, items.Count);
            var file = Assert.IsType<ListItems.File>(items.Single(i => i.Name == "index.htm"));
            // 19 is the length of the HTML text the fixture wrote.
            Assert.Equal(19, file.Size);
            Assert.Equal(DeviceFtpFixture.Stamp, file.Modified);
            Assert.NotNull(file.Image);
            Assert.IsType<ListItems.Directory>(items.Single(i => i.Name == "language"));
        }

        [Fact]
        public void FileOperationsUploadDownloadRenameRemove()
        {
            string local = Path.Combine(_device.Root, "upload.bin");
            byte[] bytes = Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(local, bytes);
            var statuses = new List<StatusEventArgs>();
            int ready = 0;

            IFTP ftp = LoggedIn();
            // The handlers are attached after login, so they only see the operations below.
            ftp.StatusEvent += (s, e) => statuses.Add(e);
            ftp.FileOperationReadyEvent += (s, e) => ready++;
            ftp.ChangeDir("c:");
            ftp.CreateDir("work");
            // Creating a folder that already exists raises PermissionException.
            Assert.Throws<PermissionException>(() => ftp.CreateDir("work"));
            ftp.ChangeDir("work");
            ftp.SetTransferMode(TransferModeEnum.Binary);
            ftp.WriteFile("a.bin", local);
            Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(_device.Root, "c", "work", "a.bin")));
            // The 3000-byte upload must report at least one in-progress Write status below 100
            // percent before the final Completed one.
            Assert.Contains(statuses, e => e.Status == FileOperationStatus.InProgress && e.Operation == FileOperation.Write && e.Percentage < 100);
            Assert.Equal(FileOperationStatus.Completed, statuses.Last().Status);

            ftp.Rename("a.bin", "b.bin");
            statuses.Clear();
            ftp.ReadFile("b.bin", local + ".back");
            Assert.Equal(bytes, File.ReadAllBytes(local + ".back"));
            // The list was cleared before the download, so every status here belongs to the read,
            // ending at 100 percent.
            Assert.All(statuses, e => Assert.Equal(FileOperation.Read, e.Operation));
            Assert.Equal(100, statuses.Last().Percentage);

            // a.bin no longer exists after the rename, so the read fails with FileNotFound.
            Assert.Equal(TransferException.Type.FileNotFound, Assert.Throws<TransferException>(() => ftp.ReadFile("a.bin", local + ".none")).ExceptionType);
            ftp.RemoveFile("b.bin");
            // Removing the same file again raises PermissionException rather than a
            // TransferException.
            Assert.Throws<PermissionException>(() => ftp.RemoveFile("b.bin"));
            ftp.ChangeToParentDir();
            ftp.RemoveDir("work");
            Assert.Equal(3, ready);
            Assert.False(Directory.Exists(Path.Combine(_device.Root, "c", "work")));
            ftp.Disconnect();
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ExplicitFtpsTrustsTheCertificateTheHandlerAccepts(bool accept)
        {
            IFTP ftp = new FTP("ftps", _device.Settings("FTPS server ready.", true));
            int asked = 0;
            // The handler checks that the presented certificate names the loopback host and
            // decides trust by setting Valid.
            ftp.CertificateValidationEvent += (s, e) => { asked++; Assert.Contains("127.0.0.1", e.Certificate.Subject); e.Valid = accept; };
            if (!accept)
            {
                // A rejected certificate makes Connect fail and leaves SSLCertificateValid false.
                Assert.ThrowsAny<Exception>(() => ftp.Connect());
                Assert.False(ftp.SSLCertificateValid);
                return;
            }
            ftp.Connect();
            // The FTPS greeting is detected as the application FTPS server.
            Assert.Equal(ServerMode.TigerApplicationFTPSServer, ftp.Server);
            Assert.True(ftp.SSLCertificateValid);
            ftp.AuthenticateUser("admin", "secret");
            ftp.ChangeDir(@"c:\htdocs\language");
            Assert.Equal("en.txt", List(ftp).Single().Name);
            string local = Path.Combine(_device.Root, "en.back");
            ftp.ReadFile("en.txt", local);
            Assert.Equal("Hello=Hello", File.ReadAllText(local));
            // Validation is expected to be asked at least three times across connecting, listing
            // and downloading.
            Assert.True(asked >= 3);
            ftp.Disconnect();
        }

        [Fact]
        public void FtpFileSystemExplorerBrowsesDevicePaths()
        {
            IFTP ftp = LoggedIn();
            var explorer = new FtpFileSystemExplorer(ftp);
            // The drive part is dropped: c:\htdocs\language becomes htdocs\language.
            Assert.Equal(@"htdocs\language", explorer.GetFormattedPath(@"c:\htdocs\language"));
            // Names come back bare, relative to the given folder, unlike LocalFileSystemExplorer,
            // which returns full paths.
            Assert.Equal(new[] { "language" }, explorer.GetDirectories(@"c:\htdocs"));
            Assert.Equal(new[] { "index.htm" }, explorer.GetFiles(@"c:\htdocs"));
            Assert.True(explorer.DirectoryExists(@"c:\htdocs\language"));
            Assert.True(explorer.FileExists(@"c:\htdocs\index.htm"));
            Assert.False(explorer.FileExists(@"c:\htdocs\missing.htm"));
            // The details of language hold only en.txt, with FilePath as the bare name and Size
            // 11, the length of its content.
            var detail = Assert.IsType<FtpFileDetail>(explorer.GetFileDetails(@"c:\htdocs\language").Single());
            Assert.Equal("en.txt", detail.FilePath);
            Assert.Equal(11, detail.Size);
            Assert.False(detail.IsDirectory);
            ftp.Disconnect();
        }

        [Fact]
        public void LocalFileSystemExplorerBrowsesAFolder()
        {
            string htdocs = Path.Combine(_device.Root, "c", "htdocs");
            var explorer = new LocalFileSystemExplorer();
            Assert.Equal(new[] { Path.Combine(htdocs, "language") }, explorer.GetDirectories(htdocs));
            Assert.Equal(new[] { Path.Combine(htdocs, "index.htm") }, explorer.GetFiles(htdocs));
            Assert.True(explorer.DirectoryExists(htdocs));
            Assert.False(explorer.FileExists(Path.Combine(htdocs, "missing.htm")));
            // Only one detail is expected for htdocs: index.htm with its 19 bytes and the
            // fixture's time.
            var detail = Assert.IsType<LocalFileDetail>(explorer.GetFileDetails(htdocs).Single());
            Assert.Equal(19, detail.Size);
            Assert.Equal(DeviceFtpFixture.Stamp, detail.Modified);
            // A separate folder holding one file without an extension, which still must not be
            // taken for a directory; it is deleted afterwards.
            string plain = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            File.WriteAllText(Path.Combine(plain, "README"), "");
            Assert.False(((LocalFileDetail)explorer.GetFileDetails(plain).Single()).IsDirectory);
            Directory.Delete(plain, true);
        }

        [Theory]
        [InlineData("index.htm 260 13/07/11 06:54:14", false, "index.htm", 260, "2011-07-13 06:54:14")]
        [InlineData("language <DIR> 01/02/21 10:20:30", true, "language", 0, "2021-02-01 10:20:30")]
        [InlineData("-rw-r--r-- 1 ftp ftp|260|Jul 13  2010|notes.txt", false, "notes.txt", 260, "2010-07-13 00:00:00")]
        [InlineData("drwxr-xr-x 1 ftp ftp|0|Jan  2  2009|logs", true, "logs", 0, "2009-01-02 00:00:00")]
        [InlineData("-rw-r--r-- 1 ftp ftp|1234|Mar  4 05:06|a.txt", false, "a.txt", 1234, "03-04 05:06")]
        [InlineData("07/14/2011  04:37 AM               260 release_notes.txt", false, "release_notes.txt", 260, "2011-07-14 04:37:00")]
        public void ListItemFactoryParsesListingLines(string line, bool directory, string name, long size, string modified)
        {
            // Unix lines: fixed columns (size right-aligned before column 35, date at 36, name at 49).
            string[] parts = line.Split('|');
            // Pipe-separated cases are laid out as the permissions padded to 22 characters, the
            // size right-aligned in 13, then date and name each after one space.
            if (parts.Length == 4) line = string.Format("{0,-22}{1,13} {2} {3}", parts);
            // An 11-character expected value has no year, matching a Unix line that shows a time
            // instead, so the current year is put in front.
            if (modified.Length == 11) modified = DateTime.Now.Year + "-" + modified;

            // Device lines are expected to read day first with a two-digit year, DOS lines to keep
            // their 12-hour clock, and RawLine to equal the line passed in.
            IListItem item = ListItems.ListItemFactory.ParseListLine(line);
            Assert.Equal(directory, item is ListItems.Directory);
            Assert.Equal(name, item.Name);
            Assert.Equal(size, item.Size);
            Assert.Equal(DateTime.Parse(modified, System.Globalization.CultureInfo.InvariantCulture), item.Modified);
            Assert.Equal(line, item.RawLine);
        }

        [Fact]
        public void ListItemFactoryTakesMlsdFactsInAnyOrder()
        {
            // The facts before the name may come in any order; modify is read as UTC and compared
            // in local time.
            IListItem item = ListItems.ListItemFactory.ParseMLSxLine("modify=20110713065414;type=file;size=260; notes.txt");
            Assert.Equal("notes.txt", item.Name);
            Assert.Equal(260, item.Size);
            Assert.Equal(new DateTime(2011, 7, 13, 6, 54, 14, DateTimeKind.Utc).ToLocalTime(), item.Modified);
        }

        /// <summary>A one-client server on a free loopback port: greets, then answers each command with
        /// the next reply.</summary>
        private static int Scripted(params string[] replies)
        {
            // Port 0 lets the system choose, and the chosen port is read from LocalEndpoint once
            // Start has run.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            // A background thread does not keep the test process alive if a session never finishes
            // the exchange.
            new System.Threading.Thread(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var reader = new StreamReader(client.GetStream()))
                using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                {
                    // The greeting goes out before any command, since Connect waits for it.
                    writer.WriteLine("220 Stand-in FTP server.");
                    // Where is lazy, so one client line is read before each reply and replies pair
                    // with commands in order; once the client closes, ReadLine returns null and
                    // the remaining replies are skipped.
                    foreach (string reply in replies.Where(r => reader.ReadLine() != null))
                        writer.WriteLine(reply);
                    // Waits for one more line, such as whatever Disconnect sends, before the
                    // connection is closed.
                    reader.ReadLine();
                }
                listener.Stop();
            }) { IsBackground = true }.Start();
            return ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        }

        [Fact]
        public void ChangeDirTakesAReplyWithoutQuotes()
        {
            // The single scripted reply answers the change command and carries the path without
            // quotes; the test passes if ChangeDir does not throw.
            IFTP ftp = new FTP("scripted", new FTPSettings("127.0.0.1", Scripted("250 Directory changed to /data"), 0, 5000, SecurityMode.None));
            ftp.Connect();
            ftp.ChangeDir("/data");
            ftp.Disconnect();
        }

        [Theory]
        [InlineData("5", "File system")]
        [InlineData("3", "Authentication and accounting")]
        public void ReturnCodeDetailsAreKeyedBySecondDigit(string digit, string purpose)
        {
            // Entries are keyed by the digit as a string and must be cast to ReturnCodeDetail to
            // read Purpose.
            Assert.Equal(purpose, ((ReturnCodeDetail)ReturnCodeDetailManager.ReturnCodeDetails[digit]).Purpose);
        }

        [Theory]
        [InlineData(FileOperation.Read, "Downloading")]
        [InlineData(FileOperation.Write, "Uploading")]
        [InlineData(FileOperation.Remove, "Removing")]
        [InlineData(FileOperation.Rename, "Renaming")]
        public void FileOperationDescriptions(FileOperation operation, string description)
        {
            // Each operation is expected to map to its fixed progress verb.
            Assert.Equal(description, FileOperationUtils.GetDescription(operation));
        }
    }
}
