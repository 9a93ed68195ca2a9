using System.Windows.Forms;
using TigerSwLoadUtils.Update;
using TigerSwLoadUtils.UserControls;

namespace TigerSwLoadUtils.Forms
{
    public class UpdateView : Form
    {
        private ReleaseNotesUserControl releaseNotesUserControl;
        private Button buttonUpdate;
        private Button buttonCancel;
        private Label labelCurrentVersionRunning;
        private Label labelLatestVersionAvailable;
        private Label labelCurrentVersion;
        private Label labelLatestVersion;
        private Label labelRelealseNotes;
        private Label labelDescription;

        /// <summary>
        /// Disposes the designer components container only when disposing is true. Controls in the
        /// Controls collection are disposed by the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateView));
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelCurrentVersionRunning = new System.Windows.Forms.Label();
            this.labelLatestVersionAvailable = new System.Windows.Forms.Label();
            this.labelCurrentVersion = new System.Windows.Forms.Label();
            this.labelLatestVersion = new System.Windows.Forms.Label();
            this.labelRelealseNotes = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.releaseNotesUserControl = new TigerSwLoadUtils.UserControls.ReleaseNotesUserControl();
            this.SuspendLayout();
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUpdate.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buttonUpdate.Location = new System.Drawing.Point(524, 438);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(75, 23);
            this.buttonUpdate.TabIndex = 0;
            this.buttonUpdate.Text = "Update";
            this.buttonUpdate.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(605, 438);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // labelCurrentVersionRunning
            // 
            this.labelCurrentVersionRunning.AutoSize = true;
            this.labelCurrentVersionRunning.Location = new System.Drawing.Point(12, 27);
            this.labelCurrentVersionRunning.Name = "labelCurrentVersionRunning";
            this.labelCurrentVersionRunning.Size = new System.Drawing.Size(119, 13);
            this.labelCurrentVersionRunning.TabIndex = 3;
            this.labelCurrentVersionRunning.Text = "Current version running:";
            // 
            // labelLatestVersionAvailable
            // 
            this.labelLatestVersionAvailable.AutoSize = true;
            this.labelLatestVersionAvailable.Location = new System.Drawing.Point(12, 49);
            this.labelLatestVersionAvailable.Name = "labelLatestVersionAvailable";
            this.labelLatestVersionAvailable.Size = new System.Drawing.Size(121, 13);
            this.labelLatestVersionAvailable.TabIndex = 4;
            this.labelLatestVersionAvailable.Text = "Latest version available:";
            // 
            // labelCurrentVersion
            // 
            this.labelCurrentVersion.AutoSize = true;
            this.labelCurrentVersion.Location = new System.Drawing.Point(139, 27);
            this.labelCurrentVersion.Name = "labelCurrentVersion";
            this.labelCurrentVersion.Size = new System.Drawing.Size(40, 13);
            this.labelCurrentVersion.TabIndex = 5;
            this.labelCurrentVersion.Text = "0.0.0.0";
            // 
            // labelLatestVersion
            // 
            this.labelLatestVersion.AutoSize = true;
            this.labelLatestVersion.Location = new System.Drawing.Point(139, 49);
            this.labelLatestVersion.Name = "labelLatestVersion";
            this.labelLatestVersion.Size = new System.Drawing.Size(40, 13);
            this.labelLatestVersion.TabIndex = 6;
            this.labelLatestVersion.Text = "0.0.0.0";
            // 
            // labelRelealseNotes
            // 
            this.labelRelealseNotes.AutoSize = true;
            this.labelRelealseNotes.Location = new System.Drawing.Point(12, 87);
            this.labelRelealseNotes.Name = "labelRelealseNotes";
            this.labelRelealseNotes.Size = new System.Drawing.Size(75, 13);
            this.labelRelealseNotes.TabIndex = 8;
            this.labelRelealseNotes.Text = "Release notes";
            // 
            // labelDescription
            // 
            this.labelDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDescription.Location = new System.Drawing.Point(12, 398);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(668, 13);
            this.labelDescription.TabIndex = 9;
            this.labelDescription.Text = "Description";
            // 
            // releaseNotesUserControl
            // 
            this.releaseNotesUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.releaseNotesUserControl.Location = new System.Drawing.Point(12, 103);
            this.releaseNotesUserControl.Name = "releaseNotesUserControl";
            this.releaseNotesUserControl.Size = new System.Drawing.Size(668, 267);
            this.releaseNotesUserControl.TabIndex = 3;
            // 
            // UpdateView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(692, 473);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.labelRelealseNotes);
            this.Controls.Add(this.labelLatestVersion);
            this.Controls.Add(this.labelCurrentVersion);
            this.Controls.Add(this.labelLatestVersionAvailable);
            this.Controls.Add(this.labelCurrentVersionRunning);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.releaseNotesUserControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "UpdateView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "UpdateView";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;

        public UpdateView(UpdateManager updateManager)
        {
            // InitializeComponent must come first, because InitializeView writes into labels that
            // are still null until InitializeComponent creates them.
            InitializeComponent();
            InitializeView(updateManager);
        }

        #region Private methods

        private void InitializeView(UpdateManager updateManager)
        {
            if (updateManager.UpdateAvailable)
                this.Text = "Update available";
            else
                this.Text = "No updates found";
            this.labelCurrentVersion.Text = updateManager.CurrentVersion.ToString(3);
            this.labelLatestVersion.Text = updateManager.LatestVersion.ToString(3);
            // The Update button stays usable in both cases. When no update is found, the text
            // tells the user that pressing it repairs the current files.
            if (updateManager.UpdateAvailable)
                this.labelDescription.Text = "There is new " + updateManager.Instructions.ProductName + " version available! It is recommended to update files to latest version available.";
            else
                this.labelDescription.Text = "You already have the latest version available. Click Update to start automatic update process anyway and repair your current files.";
            this.releaseNotesUserControl.InitializeTreeView(updateManager.Instructions.ProductName, updateManager.ReleaseNotes);
        } 

        #endregion
    }
}
