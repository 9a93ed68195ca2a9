using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TigerSwLoadUtils.Forms
{
    partial class SelectNICForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectNICForm));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.nicView = new TigerSwLoadUtils.UserControls.NICView();
            this.labelDescription = new System.Windows.Forms.Label();
            this.panel = new System.Windows.Forms.Panel();
            this.checkBoxNICManagement = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelManagementDescription = new System.Windows.Forms.Label();
            this.panel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(472, 377);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(366, 377);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(100, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // nicView
            // 
            this.nicView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nicView.Location = new System.Drawing.Point(12, 48);
            this.nicView.Name = "nicView";
            this.nicView.Size = new System.Drawing.Size(560, 257);
            this.nicView.TabIndex = 3;
            // 
            // labelDescription
            // 
            this.labelDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDescription.Location = new System.Drawing.Point(0, 0);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(560, 30);
            this.labelDescription.TabIndex = 4;
            this.labelDescription.Text = "Description";
            this.labelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel
            // 
            this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel.Controls.Add(this.labelDescription);
            this.panel.Location = new System.Drawing.Point(12, 12);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(560, 30);
            this.panel.TabIndex = 5;
            // 
            // checkBoxNICManagement
            // 
            this.checkBoxNICManagement.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxNICManagement.AutoSize = true;
            this.checkBoxNICManagement.Location = new System.Drawing.Point(25, 311);
            this.checkBoxNICManagement.Name = "checkBoxNICManagement";
            this.checkBoxNICManagement.Size = new System.Drawing.Size(307, 17);
            this.checkBoxNICManagement.TabIndex = 7;
            this.checkBoxNICManagement.Text = "Enable automatic Network Interface Controller management";
            this.checkBoxNICManagement.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.labelManagementDescription);
            this.panel1.Location = new System.Drawing.Point(25, 334);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(534, 37);
            this.panel1.TabIndex = 8;
            // 
            // labelManagementDescription
            // 
            this.labelManagementDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelManagementDescription.Location = new System.Drawing.Point(0, 0);
            this.labelManagementDescription.Name = "labelManagementDescription";
            this.labelManagementDescription.Size = new System.Drawing.Size(534, 37);
            this.labelManagementDescription.TabIndex = 0;
            this.labelManagementDescription.Text = "If checked, selected Network Interface Controller settings (IP, DHCP etc.) will be" +
                " automatically changed according to the target IED IP address.";
            // 
            // SelectNICForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 412);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.checkBoxNICManagement);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.nicView);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(600, 450);
            this.Name = "SelectNICForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Network Interface Controller";
            this.panel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private UserControls.NICView nicView;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.CheckBox checkBoxNICManagement;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelManagementDescription;

    }
}
