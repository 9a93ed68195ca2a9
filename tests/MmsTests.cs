/*
 * Tests MMS and HTTP sessions created through CommunicationManager against a device kept as a
 * temporary directory. The constructor writes a datapoints.txt file of 'reference=value' lines and
 * sets three environment variables pointing to it. Dispose clears those variables and deletes the
 * directory, and because xUnit builds a new instance for each test, every test gets fresh values.
 * Sessions are registered by name, and each test removes its own name so a later test can create
 * it again.
 */
using System;
using System.IO;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.MMS.Exceptions;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Settings;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Types;
using Xunit;

namespace Tests
{
    public class MmsTests : IDisposable
    {
        /// <summary>
        /// A GUID per instance keeps each test's device directory separate from every other.
        /// </summary>
        private readonly string _device = Path.Combine(Path.GetTempPath(), "mms-device-" + Guid.NewGuid().ToString("N"));

        public MmsTests()
        {
            Directory.CreateDirectory(_device);
            File.WriteAllLines(Path.Combine(_device, "datapoints.txt"), new[] { "LD0/LLN0$DC$SerNum=SN123", "CTRL/LLN0$ST$Mod=on" });
            Environment.SetEnvironmentVariable("TIGER_STANDIN_DEVICE", _device);
            Environment.SetEnvironmentVariable("TIGER_STANDIN_MMS_KEY", "TIG1");
            // The password set here is the one that Open must be given for the login to succeed,
            // as the wrong-password test relies on.
            Environment.SetEnvironmentVariable("TIGER_STANDIN_MMS_PASSWORD", "pw");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TIGER_STANDIN_DEVICE", null);
            Environment.SetEnvironmentVariable("TIGER_STANDIN_MMS_KEY", null);
            Environment.SetEnvironmentVariable("TIGER_STANDIN_MMS_PASSWORD", null);
            Directory.Delete(_device, true);
        }

        /// <summary>
        /// Connects first and then authenticates. A wrong password leaves the session connected but
        /// logged out; it does not throw.
        /// </summary>
        private static IMMS Open(string password)
        {
            IMMS mms = CommunicationManager.CreateMMSCommunication("mms", new MMSSettings("server", "127.0.0.1", 1000));
            mms.Connect();
            mms.AuthenticateUser("user", password);
            return mms;
        }

        [Fact]
        public void SessionReadsWritesAndDisconnects()
        {
            IMMS mms = Open("pw");
            Assert.True(mms.Online && mms.UserLoggedIn);
            Assert.Equal("SN123", mms.Read("LD0/LLN0$DC$SerNum"));
            mms.Write("CTRL/LLN0$ST$Mod", "off");
            Assert.Equal("off", mms.Read("CTRL/LLN0$ST$Mod"));
            // The write is stored back in the device's datapoints file, not only in the session.
            Assert.Contains("CTRL/LLN0$ST$Mod=off", File.ReadAllLines(Path.Combine(_device, "datapoints.txt")));
            // An unknown reference raises a ServiceException with exactly this message; it does
            // not return null.
            Assert.Equal("No such variable.", Assert.Throws<ServiceException>(() => mms.Read("LD0/LLN0$DC$Absent")).Message);
            // A second session under a name that is already registered is refused, even with the
            // same settings.
            Assert.Throws<Exception>(() => CommunicationManager.CreateMMSCommunication("mms", mms.Settings));
            mms.Disconnect();
            Assert.False(mms.Online || mms.UserLoggedIn);
            // Disconnect alone leaves the name registered, so it is removed here; removing the
            // same name a second time throws.
            CommunicationManager.RemoveCommunication("mms");
            Assert.Throws<Exception>(() => CommunicationManager.RemoveCommunication("mms"));
        }

        [Fact]
        public void WrongPasswordLeavesTheUserLoggedOut()
        {
            IMMS mms = Open("wrong");
            Assert.True(mms.Online);
            Assert.False(mms.UserLoggedIn);
            // Removing a session that is still online also takes it offline.
            CommunicationManager.RemoveCommunication("mms");
            Assert.False(mms.Online);
        }

        [Fact]
        public void ManagerTracksAnHttpSession()
        {
            // MMSSettings are accepted for an HTTP session too, and CommunicationType decides
            // which class is created.
            ICommunication http = CommunicationManager.CreateCommunication("http", CommunicationType.HTTP, new MMSSettings("server", "127.0.0.1", 1000));
            Assert.IsType<HTTP>(http);
            http.Connect();
            http.AuthenticateUser("user", "pw");
            Assert.True(http.Online && http.UserLoggedIn);
            Assert.Same(http, CommunicationManager.GetCommunication("http"));
            CommunicationManager.RemoveCommunication("http");
            // RemoveCommunication also logs the user out and disconnects, after which the name can
            // no longer be looked up.
            Assert.False(http.Online || http.UserLoggedIn);
            Assert.Throws<Exception>(() => CommunicationManager.GetCommunication("http"));
        }
    }
}
