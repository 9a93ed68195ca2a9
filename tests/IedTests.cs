using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TigerSwLoadUtils.IED.IEDs;
using TigerSwLoadUtils.IED.Protocols;
using Xunit;

namespace Tests
{
    public class IedTests
    {
        /// <summary>
        /// Starts the stand-in device FTP server on the device's port 21 with this greeting, retrying
        /// while another process holds the port.
        /// </summary>
        private static Process StartDevice(string greeting)
        {
            // Walks up from the test binary's directory, one parent per pass, to the first
            // directory that holds the server script.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "device-ftp", "device_ftp_server.py"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            string root = Path.Combine(Path.GetTempPath(), "ied-device");
            Directory.CreateDirectory(root);
            for (int attempt = 0; ; attempt++)
            {
                var info = new ProcessStartInfo("/usr/bin/python3", string.Format("\"{0}\" \"{1}\" --user admin:secret --port 21 --greeting \"{2}\"",
                    Path.Combine(dir, "stubs", "device-ftp", "device_ftp_server.py"), root, greeting)) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
                Process server = Process.Start(info);
                server.BeginErrorReadLine();
                // The script's first line of output is taken as the sign that it is listening. A
                // null means it has exited, for example because port 21 is still held, so the test
                // waits for it and retries a second later; from attempt 60 on, the process is
                // returned anyway.
                if (server.StandardOutput.ReadLine() != null || attempt == 60) return server;
                server.WaitForExit();
                Thread.Sleep(1000);
            }
        }

        [Theory]
        [InlineData("BOOTLOADER FTP server!", IEDMode.Bootloader)]
        [InlineData("FTP server ready.", IEDMode.Application)]
        [InlineData("Stand-in FTP server.", IEDMode.Unknown)]
        [InlineData(null, IEDMode.Unknown)]
        public void TigerModeIsWhatItsFtpServerGreets(string greeting, IEDMode mode)
        {
            // A null greeting starts no server, so nothing listens on port 21 and the mode must
            // still come out Unknown.
            Process device = greeting != null ? StartDevice(greeting) : null;
            try
            {
                Tiger tiger = new Tiger("127.0.0.1");
                Assert.Equal("127.0.0.1", tiger.ID);
                Assert.Equal(mode, tiger.Mode);
            }
            finally
            {
                // Waiting after Kill lets the server release port 21 before the next case starts
                // its own server.
                if (device != null) { device.Kill(); device.WaitForExit(); }
            }
        }

        [Fact]
        public void TwoLookUpsOfASilentDeviceEachGiveAMode()
        {
            // This listener is started but never accepts a connection or writes anything, so a
            // client that connects here never gets a greeting.
            var silent = new TcpListener(IPAddress.Loopback, 21);
            // ReuseAddress lets the bind succeed even while a socket from a just-killed server
            // still lingers on port 21.
            silent.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            silent.Start();
            try
            {
                Tiger first = null;
                // The first look-up runs on its own thread and gets a second to start waiting on
                // the silent listener before the second look-up begins. The two therefore overlap,
                // and each must still finish with Unknown.
                Thread lookUp = new Thread(() => first = new Tiger("127.0.0.1"));
                lookUp.Start();
                Thread.Sleep(1000);
                Assert.Equal(IEDMode.Unknown, new Tiger("127.0.0.1").Mode);
                lookUp.Join();
                Assert.Equal(IEDMode.Unknown, first.Mode);
            }
            finally
            {
                silent.Stop();
            }
        }
    }
}
