namespace TigerSwLoadUtils.Forms
{
    partial class SelectIPForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectIPForm));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.radioButtonFrontPort = new System.Windows.Forms.RadioButton();
            this.radioButtonRearPort = new System.Windows.Forms.RadioButton();
            this.radioButtonCustom = new System.Windows.Forms.RadioButton();
            this.textBoxIPAddress = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(212, 117);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(106, 117);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(100, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // radioButtonFrontPort
            // 
            this.radioButtonFrontPort.AutoSize = true;
            this.radioButtonFrontPort.Location = new System.Drawing.Point(12, 12);
            this.radioButtonFrontPort.Name = "radioButtonFrontPort";
            this.radioButtonFrontPort.Size = new System.Drawing.Size(105, 17);
            this.radioButtonFrontPort.TabIndex = 2;
            this.radioButtonFrontPort.Text = "Front port default";
            this.radioButtonFrontPort.UseVisualStyleBackColor = true;
            this.radioButtonFrontPort.CheckedChanged += new System.EventHandler(this.radioButtonFrontPort_CheckedChanged);
            // 
            // radioButtonRearPort
            // 
            this.radioButtonRearPort.AutoSize = true;
            this.radioButtonRearPort.Location = new System.Drawing.Point(12, 35);
            this.radioButtonRearPort.Name = "radioButtonRearPort";
            this.radioButtonRearPort.Size = new System.Drawing.Size(104, 17);
            this.radioButtonRearPort.TabIndex = 3;
            this.radioButtonRearPort.Text = "Rear port default";
            this.radioButtonRearPort.UseVisualStyleBackColor = true;
            this.radioButtonRearPort.CheckedChanged += new System.EventHandler(this.radioButtonRearPort_CheckedChanged);
            // 
            // radioButtonCustom
            // 
            this.radioButtonCustom.AutoSize = true;
            this.radioButtonCustom.Location = new System.Drawing.Point(12, 58);
            this.radioButtonCustom.Name = "radioButtonCustom";
            this.radioButtonCustom.Size = new System.Drawing.Size(106, 17);
            this.radioButtonCustom.TabIndex = 4;
            this.radioButtonCustom.Text = "Rear port custom";
            this.radioButtonCustom.UseVisualStyleBackColor = true;
            this.radioButtonCustom.CheckedChanged += new System.EventHandler(this.radioButtonCustom_CheckedChanged);
            // 
            // textBoxIPAddress
            // 
            this.textBoxIPAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxIPAddress.Location = new System.Drawing.Point(12, 81);
            this.textBoxIPAddress.Name = "textBoxIPAddress";
            this.textBoxIPAddress.Size = new System.Drawing.Size(300, 20);
            this.textBoxIPAddress.TabIndex = 5;
            this.textBoxIPAddress.TextChanged += new System.EventHandler(this.textBoxIPAddress_TextChanged);
            // 
            // SelectIPForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(324, 152);
            this.Controls.Add(this.textBoxIPAddress);
            this.Controls.Add(this.radioButtonCustom);
            this.Controls.Add(this.radioButtonRearPort);
            this.Controls.Add(this.radioButtonFrontPort);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(340, 190);
            this.Name = "SelectIPForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select IP address";
            this.Load += new System.EventHandler(this.SelectIPForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.RadioButton radioButtonFrontPort;
        private System.Windows.Forms.RadioButton radioButtonRearPort;
        private System.Windows.Forms.RadioButton radioButtonCustom;
        private System.Windows.Forms.TextBox textBoxIPAddress;
    }
}
