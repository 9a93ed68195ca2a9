using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace TigerSwLoadUtils.IO
{
    /// <summary>
    /// Opens prefilled messages in the user's default mail client. The message is handed over by
    /// xdg-email (Debian's xdg-utils), which runs the program named by $MAILER when it is set.
    /// </summary>
    public static class Email
    {
        /// <summary>
        /// Opens a message to recipients, with copies to ccRecipients. Any list may be null, and an
        /// empty subject or body is left out. Waits until the mail client has taken the message,
        /// and throws if it could not be opened.
        /// </summary>
        public static void SendMail(List<string> recipients, List<string> ccRecipients, string subject, string body, List<string> attachments)
        {
            StringBuilder arguments = new StringBuilder("--utf8");
            if (ccRecipients != null)
                foreach (string ccRecipient in ccRecipients) AppendArgument(arguments, "--cc", ccRecipient);
            if (!String.IsNullOrEmpty(subject)) AppendArgument(arguments, "--subject", subject);
            if (!String.IsNullOrEmpty(body)) AppendArgument(arguments, "--body", body);
            if (attachments != null)
                foreach (string attachment in attachments) AppendArgument(arguments, "--attach", attachment);
            if (recipients != null)
                foreach (string recipient in recipients) AppendArgument(arguments, recipient);

            ProcessStartInfo startInfo = new ProcessStartInfo("xdg-email", arguments.ToString());
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardError = true;

            using (Process process = Process.Start(startInfo))
            {
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new Exception("Failed to open e-mail message in the default mail client. " + error.Trim());
            }
        }

        /// <summary>
        /// Each value is double-quoted, with backslashes and quotes escaped.
        /// </summary>
        private static void AppendArgument(StringBuilder arguments, params string[] values)
        {
            foreach (string value in values)
                arguments.Append(" \"").Append(value.Replace("\\", "\\\\").Replace("\"", "\\\"")).Append('"');
        }
    }
}
