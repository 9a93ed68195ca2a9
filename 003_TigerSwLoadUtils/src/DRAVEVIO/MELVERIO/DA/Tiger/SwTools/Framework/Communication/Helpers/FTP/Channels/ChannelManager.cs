/*
 * Pairs one control channel and one data channel built from the same FTPSettings, and forwards the
 * connection's calls to the right one. Commands whose reply must carry a known code go through
 * Execute, which writes to the control channel, reads the replies and checks the first.
 * EnterPassiveMode takes the data port from the PASV reply and hands it to the data channel.
 * Features, encoding, Online and ServerReplyAvailable all come from the control channel; only the
 * data stream comes from the data channel.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Channels
{
    using System;
    using System.IO;
    using System.Text;
    using System.Net.Security;
    using System.Collections.Generic;

    using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Settings;
    using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Exceptions;
    using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Managers;
    using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Enumerations;

    /// <summary>
    /// Owns the control channel and the data channel of one connection.
    /// </summary>
    internal class ChannelManager : IDisposable
    {
        #region Variables

        /// <summary>
        /// Carries commands and replies, and is the source of Features, Online and
        /// ServerReplyAvailable.
        /// </summary>
        private ControlChannel _controlChannel = null;
        /// <summary>
        /// Supplies GetDataStream; its port is set from the PASV reply by EnterPassiveMode.
        /// </summary>
        private DataChannel _dataChannel = null;

        #endregion

        #region Functions

        internal ChannelManager(FTPSettings settings)
        {
            // Both channels are created here, before anything is opened.
            _controlChannel = new ControlChannel(settings);
            _dataChannel = new DataChannel(settings);
        }

        /// <summary>
        /// Sends a command and reads its reply, which must carry the expected code.
        /// </summary>
        private ServerReply Execute(string command, ReturnCodeEnum expected)
        {
            _controlChannel.Write(command);
            // Read returns every reply available; only the first is checked and returned, and any
            // others are dropped.
            List<ServerReply> replies = _controlChannel.Read();

            if (replies.Count == 0)
                throw new ChannelException(ChannelException.Type.NoReply);

            // The message pairs the expected numeric code, looked up through ReturnCodeManager,
            // with the server's full reply text, so a mismatch shows both.
            if (replies[0].Code.Enumeration != expected)
                throw new ServerReplyException(ServerReplyException.Type.UnexpectedReply, string.Format("\tExpecting code {0} but server replied: {1}", ((Objects.ReturnCode)ReturnCodeManager.ReturnCodes[expected]).Code, replies[0].Reply), null);

            return replies[0];
        }

        internal void OpenControlChannel()
        {
            _controlChannel.Open();
        }

        /// <summary>
        /// Secures the control channel after AUTH, then asks for a protected data channel (PBSZ 0,
        /// PROT P), which every later data channel then needs.
        /// </summary>
        internal void SecureControlChannel(RemoteCertificateValidationCallback callback)
        {
            _controlChannel.Secure(callback);
            // Each command must be answered with CommandOkay; if PBSZ gets another code,
            // ServerReplyException is thrown and PROT is never sent.
            Execute(string.Format("{0} 0", CommandManager.GetCmd(CommandEnum.ProtectionBufferSize)), ReturnCodeEnum.CommandOkay);
            Execute(string.Format("{0} P", CommandManager.GetCmd(CommandEnum.DataChannelProtectionLevel)), ReturnCodeEnum.CommandOkay);
        }

        /// <summary>
        /// Sends PASV and takes the data port from the reply "227 ... (h1,h2,h3,h4,p1,p2)". The data
        /// channel connects to the configured host on that port.
        /// </summary>
        internal void EnterPassiveMode()
        {
            ServerReply reply = Execute(CommandManager.GetCmd(CommandEnum.EnterPassiveMode), ReturnCodeEnum.EnteringPassiveMode);

            // Example: for a reply ending "(h1,h2,h3,h4,19,137)", start points just past '(' and
            // the substring runs up to ')', so values holds six fields.
            int start = reply.Reply.IndexOf('(') + 1;
            string[] values = reply.Reply.Substring(start, reply.Reply.IndexOf(')') - start).Split(',');

            // Only the last two fields are used: 19 * 256 + 137 gives port 5001, and the four host
            // fields are ignored.
            _dataChannel.SetPortNumber(int.Parse(values[4]) * 256 + int.Parse(values[5]));
        }

        internal void OpenDataChannel()
        {
            _dataChannel.Open();
        }

        internal void OpenSecureDataChannel(RemoteCertificateValidationCallback callback)
        {
            _dataChannel.Secure(callback);
        }

        internal void CloseDataChannel()
        {
            _dataChannel.Close();
        }

        internal void CloseAllChannels()
        {
            _dataChannel.Close();
            _controlChannel.Close();
        }

        internal void WriteToControlChannel(string command)
        {
            _controlChannel.Write(command);
        }

        internal List<ServerReply> GetServerReplies()
        {
            return _controlChannel.Read();
        }

        internal Stream GetDataStream()
        {
            return _dataChannel.Stream;
        }

        internal void SetEncoding(Encoding encoding)
        {
            _controlChannel.SetEncoding(encoding);
        }

        internal void GetFeatures()
        {
            _controlChannel.GetFeatures();
        }

        internal bool HasFeature(string feature)
        {
            return _controlChannel.HasFeature(feature);
        }

        public void Dispose()
        {
            // Disposes the data channel before the control channel, the same order
            // CloseAllChannels uses.
            _dataChannel.Dispose();
            _controlChannel.Dispose();
        }

        #endregion

        #region Properties

        internal bool ServerReplyAvailable
        {
            get { return _controlChannel.ServerReplyAvailable; }
        }

        internal List<string> Features
        {
            get { return _controlChannel.Features; }
        }

        internal bool Online
        {
            get { return _controlChannel.Online; }
        }

        #endregion
    }
}
