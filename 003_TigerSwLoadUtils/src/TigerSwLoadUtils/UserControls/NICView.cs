using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using TigerSwLoadUtils.Network;

namespace TigerSwLoadUtils.UserControls
{
    /// <summary>
    /// Lists the network interface controllers of this machine and shows the details of the chosen
    /// one.
    /// </summary>
    public partial class NICView : UserControl
    {
        public NICView()
        {
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// The chosen controller, or null when none is chosen.
        /// </summary>
        public NIC SelectedNIC
        {
            get { return comboBoxNIC.SelectedItem as NIC; }
        }

        #endregion

        #region Public methods

        public void SetEnabled(bool enabled)
        {
            comboBoxNIC.Enabled = enabled;
            dataGridViewDetails.Enabled = enabled;
        }

        /// <summary>
        /// Fills the list with the controllers of this machine, none chosen.
        /// </summary>
        public void InitializeNICManagement()
        {
            comboBoxNIC.Items.Clear();
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                comboBoxNIC.Items.Add(new NIC(ni));
            comboBoxNIC.SelectedIndex = -1;
            ShowDetails(null);
        }

        /// <summary>
        /// Fills the list and, if select is set, chooses the controller named selectedNICName. No
        /// controller is chosen when none has that name.
        /// </summary>
        public void InitializeNICManagement(string selectedNICName, bool select)
        {
            InitializeNICManagement();
            if (!select)
                return;
            foreach (NIC nic in comboBoxNIC.Items)
            {
                if (nic.Name == selectedNICName)
                    comboBoxNIC.SelectedItem = nic;
            }
        }

        #endregion

        #region Private methods

        private void ShowDetails(NIC nic)
        {
            List<NICDetail> details = new List<NICDetail>();

            if (nic != null)
            {
                details.Add(new NICDetail("Name", nic.Name));
                details.Add(new NICDetail("Description", nic.Description));
                details.Add(new NICDetail("MAC address", nic.MAC));
                details.Add(new NICDetail("IP address", nic.IPv4AddressToString));
                details.Add(new NICDetail("Subnet mask", nic.SubnetMaskToString));
                details.Add(new NICDetail("Default gateway", nic.DefaultGatewayToString));
                details.Add(new NICDetail("DHCP enabled", nic.DHCPEnableToString));
            }
            dataGridViewDetails.DataSource = details;
        }

        #endregion

        #region Event handlers

        private void comboBoxNIC_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowDetails(SelectedNIC);
        }

        #endregion
    }
}
