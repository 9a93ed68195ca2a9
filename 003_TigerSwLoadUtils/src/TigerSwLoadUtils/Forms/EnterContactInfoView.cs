using System;
using System.Windows.Forms;

namespace TigerSwLoadUtils.Forms
{
    /// <summary>
    /// Asks for a contact's name and e-mail address. It closes with OK or Cancel, and the fields are
    /// read afterwards through ContactName and ContactEmail.
    /// </summary>
    public partial class EnterContactInfoView : Form
    {
        /// <summary>
        /// The title becomes the caption and the description is shown above the fields.
        /// </summary>
        public EnterContactInfoView(string title, string description)
        {
            InitializeComponent();

            Text = title;
            labelDescription.Text = description;
        }

        /// <summary>
        /// Gets the entered name.
        /// </summary>
        public string ContactName
        {
            get { return textBoxName.Text; }
        }

        /// <summary>
        /// Gets the entered e-mail address.
        /// </summary>
        public string ContactEmail
        {
            get { return textBoxEmail.Text; }
        }
    }
}
