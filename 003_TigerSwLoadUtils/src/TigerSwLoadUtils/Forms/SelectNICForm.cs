/*
 * Shows a dialog for choosing a network interface controller in the embedded NIC view and for
 * turning automatic NIC management on or off. Each constructor runs the designer's
 * InitializeComponent first, because the controls it creates are used by the later steps. It then
 * loads the NIC view and sets the header text. The OK and Cancel buttons close the dialog with OK
 * or Cancel, and callers then read SelectedNIC and AutomaticNICManagementEnabled.
 */
using System.Windows.Forms;
using TigerSwLoadUtils.Network;

namespace TigerSwLoadUtils.Forms
{
    /// <summary>
    /// Network interface controller setting selection form
    /// </summary>
    public partial class SelectNICForm : Form
    {
        public SelectNICForm()
        {
            InitializeComponent();
            // An empty name takes the InitializeNIC branch that loads the view without a
            // preselected controller.
            InitializeNIC(string.Empty);
            labelDescription.Text = "Select Network Interface Controller";
        }

        public SelectNICForm(string selectedNIC)
        {
            InitializeComponent();
            InitializeNIC(selectedNIC);
            labelDescription.Text = "Select Network Interface Controller";
            // OK also has tab index 0, so it is the first control in tab order.
            this.buttonOk.Focus();
        }

        public SelectNICForm(string selectedNIC, string description)
        {
            InitializeComponent();
            InitializeNIC(selectedNIC);
            labelDescription.Text = description;
            this.buttonOk.Focus();
        }

        public SelectNICForm(string selectedNIC, string description, bool enableManagement)
        {
            InitializeComponent();
            InitializeNIC(selectedNIC);
            labelDescription.Text = description;
            // Overrides the designer state, where the checkbox starts unchecked.
            checkBoxNICManagement.Checked = enableManagement;
            this.buttonOk.Focus();
        }

        private void InitializeNIC(string selectedNIC)
        {
            this.nicView.SetEnabled(true);
            // Null and empty names are treated the same, so the view gets no controller name in
            // either case.
            if (string.IsNullOrEmpty(selectedNIC))
            {
                this.nicView.InitializeNICManagement();
            }
            else
            {
                this.nicView.InitializeNICManagement(selectedNIC, true);
            }
            
        }

        /// <summary>
        /// Returns what the NIC view reports as selected. It is null only when the view field is
        /// unset, and every constructor sets that field through InitializeComponent.
        /// </summary>
        public NIC SelectedNIC
        {
            get
            {
                if (this.nicView != null)
                {
                    return this.nicView.SelectedNIC;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets if automatic NIC management is enabled and therefore modified to the correct IP range
        /// </summary>
        public bool AutomaticNICManagementEnabled { get { return checkBoxNICManagement.Checked; } }
    }
}
