using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TigerSwLoadUtils.Forms
{
    /// <summary>
    /// SelectIPForm represents a form UI used for selection of IP address
    /// </summary>
    public partial class SelectIPForm : Form
    {
        /// <summary>
        /// REAR_PORT_DEFAULT_IP specifies IP address of Tiger's rear port
        /// </summary>
        private const string REAR_PORT_DEFAULT_IP = "192.168.2.10";

        /// <summary>
        /// FRONT_PORT_DEFAULT_IP specifies IP address of Tiger's front port
        /// </summary>
        private const string FRONT_PORT_DEFAULT_IP = "192.168.0.254";

        /// <summary>
        /// m_ip holds the selected IP address
        /// </summary>
        private string m_ip;
        
        /// <summary>
        /// m_customIP specifies custom IP address
        /// </summary>
        private string m_customIP = string.Empty;

        /// <summary>
        /// Constructs an instance of SelectIPForm class with default settings
        /// </summary>
        public SelectIPForm() { InitializeComponent(); radioButtonFrontPort.Checked = true; }

        /// <summary>
        /// Constructs an instance of SelectIPForm class with custom settings
        /// </summary>
        /// <param name="ip">specifies IP address used to initialize form state</param>
        public SelectIPForm(string ip)
        {
            InitializeComponent();

            // Checking a radio button raises CheckedChanged, which calls SetIPAddress, so
            // m_customIP must be assigned before the custom button is checked. Any value other
            // than the two defaults, including null or empty, is treated as custom.
            switch (ip)
            {
                case FRONT_PORT_DEFAULT_IP:
                    radioButtonFrontPort.Checked = true;
                    break;
                case REAR_PORT_DEFAULT_IP:
                    radioButtonRearPort.Checked = true;
                    break;
                default:
                    m_customIP = ip;
                    radioButtonCustom.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// SetIPAddress sets IP address and form UI state according to values associated with input parameter
        /// </summary>
        /// <param name="ipAddress">specifies IP address</param>
        private void SetIPAddress(string ipAddress)
        {
            // Assigning Text raises TextChanged. With the custom button checked and a valid
            // address, that handler calls back into this method with the same text.
            textBoxIPAddress.Text = ipAddress;
            // Updated before any validation, so it can hold an empty custom address.
            IPAddress = ipAddress;

            // The two defaults are read-only; only a custom address can be edited.
            switch (ipAddress)
            {
                case FRONT_PORT_DEFAULT_IP:
                case REAR_PORT_DEFAULT_IP:
                    textBoxIPAddress.ReadOnly = true;
                    break;
                default:
                    textBoxIPAddress.ReadOnly = false;
                    break;
            }
        }

        /// <summary>
        /// IsValidIPAddress indicates whether IP address is valid
        /// </summary>
        /// <param name="ipAddress">specifies IP address</param>
        /// <returns>boolean value indicating whether IP address is valid</returns>
        private bool IsValidIPAddress(string ipAddress)
        {
            System.Net.IPAddress ip = null;
            
            if (System.Net.IPAddress.TryParse(ipAddress, out ip))
            {
                if (ip.ToString().Equals(ipAddress))
                    return true;
            }
            
            return false;
        }



        #region Event handlers

        /// <summary>
        /// radioButtonFrontPort_CheckedChanged handles the event of form changes state of front port radion button
        /// </summary>
        /// <param name="sender">specifies the source of the event and calls the event</param>
        /// <param name="e">specifies the event data</param>
        private void radioButtonFrontPort_CheckedChanged(object sender, EventArgs e)
        {
            // Runs on every change of Checked; only checking the button sets its address, so
            // clearing it does not store the default as the custom address.
            if (radioButtonFrontPort.Checked)
                SetIPAddress(FRONT_PORT_DEFAULT_IP);
        }

        /// <summary>
        /// radioButtonRearPort_CheckedChanged handles the event of form changes state of rear port radio button
        /// </summary>
        /// <param name="sender">specifies the source of the event and calls the event</param>
        /// <param name="e">specifies the event data</param>
        private void radioButtonRearPort_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonRearPort.Checked)
                SetIPAddress(REAR_PORT_DEFAULT_IP);
        }

        /// <summary>
        /// radioButtonCustom_CheckedChanged handles the event of form changes state of custom IP address radio button
        /// </summary>
        /// <param name="sender">specifies the source of the event and calls the event</param>
        /// <param name="e">specifies the event data</param>
        private void radioButtonCustom_CheckedChanged(object sender, EventArgs e)
        {
            SetIPAddress(m_customIP);
        }

        /// <summary>
        /// textBoxIPAddress_TextChanged handles the event of form changes state of textbox containing custom IP address
        /// </summary>
        /// <param name="sender">specifies the source of the event and calls the event</param>
        /// <param name="e">specifies the event data</param>
        private void textBoxIPAddress_TextChanged(object sender, EventArgs e)
        {
            // While the text is invalid, neither m_customIP nor IPAddress changes, so IPAddress
            // keeps the last accepted value.
            if (string.IsNullOrEmpty(textBoxIPAddress.Text) || !IsValidIPAddress(textBoxIPAddress.Text))
            {
                buttonOK.Enabled = false;
            }
            else
            {
                // Only custom mode stores the text, so switching to a default and back restores
                // the last valid custom entry.
                if (radioButtonCustom.Checked)
                {
                    m_customIP = textBoxIPAddress.Text;
                    SetIPAddress(m_customIP);
                }

                buttonOK.Enabled = true;
            }
        }

        /// <summary>
        /// SelectIPForm_Load handles the event of loading up of the form
        /// </summary>
        /// <param name="sender">specifies the source of the event and calls the event</param>
        /// <param name="e">specifies the event data</param>
        private void SelectIPForm_Load(object sender, EventArgs e)
        {
        }

        #endregion


        /// <summary>
        /// IPAddress property gets/sets value of IP address String
        /// </summary>
        public string IPAddress
        {
            get { return m_ip; }
            set { m_ip = value; }
        }
    }
}
