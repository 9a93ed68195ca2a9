/*
 * Checks a folder-based update location for a newer product version while it is being constructed,
 * reports the result in message boxes, and writes the update instructions to a temporary XML file.
 * The constructor builds UpdateInstructions and then reads "<URL><Platform>\UpdateInfo.xml"
 * through UpdateInfoFactory if that file's folder exists; otherwise it tells the user the location
 * cannot be found. The loaded UpdateInfo feeds LatestVersion, ReleaseNotes and UpdateAvailable.
 * PromptToStartUpdate asks whether to proceed, and SaveUpdateInstructions returns the path of the
 * serialized instructions.
 */
using System;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Windows.Forms;
using TigerSwLoadUtils.Properties;
using TigerSwLoadUtils.Update.ReleaseNotes;

namespace TigerSwLoadUtils.Update
{
    public class UpdateManager
    {
        //Properties.
        public bool ValidURL { get; private set; }

        public UpdateInstructions Instructions { get; private set; }

        public bool UpdateAvailable
        {
            get
            {
                if (CurrentVersion != null && LatestVersion != null)
                {
                    System.Version currentVersion = new System.Version(CurrentVersion.Major, CurrentVersion.Minor, CurrentVersion.Build);
                    System.Version latestVersion = new System.Version(LatestVersion.Major, LatestVersion.Minor, LatestVersion.Build);

                    int compare = currentVersion.CompareTo(latestVersion);

                    if (compare < 0)
                    {
                        //This instance is less than object. Meaning latest version is grater than current version. True, update available.
                        return true;
                    }
                    else if (compare == 0)
                    {
                        //This instance is equal to object. Same version. False, no update available.
                        return false;
                    }
                    else if (compare > 0)
                    {
                        //This instance is greater than object. Meaning latest version is less than current version. False, no update available.
                        return false;
                    }
                }
                // Also the result when either version is null, e.g. when no update info was
                // loaded.
                return false;
            }
        }

        public System.Version LatestVersion
        {
            get
            {
                // Parses the version string from the update info on each read; null when the
                // location check failed and nothing was loaded.
                if (_updateInfo != null)
                    return new System.Version(_updateInfo.Version);
                else
                    return null;
            }
        }

        public System.Version CurrentVersion { get; private set; }

        public List<ReleaseNote> ReleaseNotes
        {
            get
            {
                if (_updateInfo != null)
                    return _updateInfo.ReleaseNotes;
                else
                    return null;
            }
        }

        //Variables.
        private UpdateInfo _updateInfo = null;

        //Constructor.
        /// <summary>
        /// Create an UpdateManager object.
        /// </summary>
        /// <param name="productName">Product name.</param>
        /// <param name="targetExecutable">Updater target executable name.</param>
        /// <param name="targetWindowName">Updater target window name.</param>
        /// <param name="url">Updater URL.</param>
        /// <param name="currentVersion">Current product version.</param>
        /// <param name="platform">Platform.</param>
        public UpdateManager(string productName, string targetExecutable, string targetWindowName, string url, System.Version currentVersion, string platform)
        {
            // Instructions must exist before CheckForUpdates, which reads its URL and Platform and
            // uses its ProductName in the error message. The check itself can show a message box
            // and read the file during construction.
            Instructions = new UpdateInstructions(productName, targetExecutable, targetWindowName, url, platform, currentVersion);
            CurrentVersion = currentVersion;
            CheckForUpdates();
        }

        //Private methods.
        private bool IsURLValid(string url)
        {
            try
            {
                // Only the folder that holds the file is checked, not the file. Any exception from
                // path handling counts as invalid.
                string directoryName = Path.GetDirectoryName(url);

                return Directory.Exists(directoryName);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void InformOfInvalidURL(string url)
        {
            string caption = "Failed to check for updates";
            StringBuilder message = new StringBuilder();
            message.AppendLine(Instructions.ProductName + " cannot find update location:");
            message.AppendLine("");
            message.AppendLine(url);

            MessageBoxIcon icon = MessageBoxIcon.Exclamation;
            MessageBoxButtons buttons = MessageBoxButtons.OK;

            MessageBox.Show(message.ToString(), caption, buttons, icon);
        }

        private void CheckForUpdates()
        {
            // The path is built by plain concatenation, so URL needs a trailing separator: URL
            // "U\" and platform "P" give "U\P\UpdateInfo.xml".
            string updateInfoFilePath = string.Format("{0}{1}\\{2}", Instructions.URL, Instructions.Platform, "UpdateInfo.xml");

            ValidURL = IsURLValid(updateInfoFilePath);

            // On an invalid location _updateInfo stays null, so LatestVersion and ReleaseNotes
            // return null and UpdateAvailable is false.
            if (!ValidURL)
            {
                InformOfInvalidURL(updateInfoFilePath);
                return;
            }

            // A file that exists but cannot be read or parsed makes this throw out of the
            // constructor.
            _updateInfo = UpdateInfoFactory.DeserializeUpdateInfo(updateInfoFilePath);
        }

        //Public methods.
        public DialogResult PromptToStartUpdate()
        {
            // Call only after update info has loaded, since LatestVersion is dereferenced below.
            // ToString(4) also needs both versions to have all four components defined.
            string caption = string.Empty;

            if (UpdateAvailable)
                caption = "Update available";
            else
                caption = "No updates found";

            StringBuilder message = new StringBuilder();
            message.AppendLine("Current version running:\t" + CurrentVersion.ToString(4));
            message.AppendLine("Latest version available:\t" + LatestVersion.ToString(4));
            message.AppendLine("");

            if (UpdateAvailable)
                message.AppendLine("There is new " + Instructions.ProductName + " version available! Would you like to start automatic update process and update your files to latest available?");
            else
                message.AppendLine("You already have the latest version available. Would you like to start automatic update process anyway and repair your current files?");

            MessageBoxIcon icon;

            if (UpdateAvailable)
                icon = MessageBoxIcon.Exclamation;
            else
                icon = MessageBoxIcon.Question;

            MessageBoxButtons buttons = MessageBoxButtons.YesNo;

            // The caller decides from the returned DialogResult whether to start the update.
            return MessageBox.Show(message.ToString(), caption, buttons, icon);
        }

        public string SaveUpdateInstructions()
        {
            // GetTempFileName creates an empty file with a unique name, which the serializer
            // overwrites. The caller gets the path and is responsible for the file afterwards.
            string tempFilePath = Path.GetTempFileName();

            XmlSerializer serializer = new XmlSerializer(typeof(UpdateInstructions));
            StreamWriter writer = new StreamWriter(tempFilePath);
            serializer.Serialize(writer, Instructions);
            writer.Close();

            return tempFilePath;
        }
    }
}
