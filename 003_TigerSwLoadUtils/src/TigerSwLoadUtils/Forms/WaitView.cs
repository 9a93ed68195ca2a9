/*
 * A borderless, centered busy dialog that shows a message above either an animated image or a
 * progress bar in the same row. The caller picks the mode at construction and then drives the
 * message and the bar through the exposed controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TigerSwLoadUtils.Properties;

namespace TigerSwLoadUtils.Forms
{
    public class WaitView : System.Windows.Forms.Form
    {
        private PictureBox pictureBox;
        private Label labelMessage;
        private ProgressBar progressBar;
        private IContainer components = null;

        #region Constructors

        public WaitView()
        {
            InitializeComponent();
            this.pictureBox.Visible = true;
            this.progressBar.Visible = false;
        }

        public WaitView(String message)
        {
            InitializeComponent();
            this.pictureBox.Visible = true;
            this.progressBar.Visible = false;
            this.labelMessage.Text = message;
        }

        /// <summary>
        /// The image and the bar sit in the same row, so only one of them is made visible, as
        /// chosen by useProgressBar.
        /// </summary>
        public WaitView(String message, Boolean useProgressBar)
        {
            InitializeComponent();
            this.pictureBox.Visible = !useProgressBar;
            this.progressBar.Visible = useProgressBar;
            this.labelMessage.Text = message;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Exposes the controls themselves, so callers can change the text or step the bar (Step is
        /// 1) while the dialog is open.
        /// </summary>
        public Label Label
        {
            get
            {
                return this.labelMessage;
            }
        }

        public ProgressBar ProgressBar
        {
            get
            {
                return this.progressBar;
            }
        } 

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WaitView));
            this.pictureBox = new PictureBox();
            this.labelMessage = new Label();
            this.progressBar = new ProgressBar();
            ((ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox
            // 
            this.pictureBox.Image = Resources.wait_anim;
            this.pictureBox.Location = new Point(127, 91);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new Size(50, 50);
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            // 
            // labelMessage
            // 
            this.labelMessage.BackColor = Color.Transparent;
            this.labelMessage.Location = new Point(12, 9);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new Size(279, 79);
            this.labelMessage.TabIndex = 2;
            this.labelMessage.Text = "Please wait...";
            this.labelMessage.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // progressBar
            // 
            this.progressBar.Location = new Point(12, 91);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(279, 50);
            this.progressBar.Step = 1;
            this.progressBar.TabIndex = 3;
            this.progressBar.Visible = false;
            // 
            // WaitView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLight;
            this.BackgroundImage = Resources.wait_bg;
            this.BackgroundImageLayout = ImageLayout.Center;
            this.ClientSize = new Size(303, 153);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.pictureBox);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WaitView";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "WaitView";
            ((ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
