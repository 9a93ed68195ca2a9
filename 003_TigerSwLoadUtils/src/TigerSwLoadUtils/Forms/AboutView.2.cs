using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using TigerSwLoadUtils.IO;
using TigerSwLoadUtils.Reporting;

namespace TigerSwLoadUtils.Forms
{
    public partial class AboutView : Form
    {
        #region Variables

        /// <summary>
        /// A tab separates label from value so the lines align in the text boxes.
        /// </summary>
        private string m_separator = "\t";

        #endregion

        #region Constructor and initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public AboutView()
        {
            // Must run first, because InitializeData writes into the text boxes created here.
            InitializeComponent();

            //  Initialize data
            InitializeData();
        }

        /// <summary>
        /// Initialize data.
        /// </summary>
        private void InitializeData()
        {
            try
            {
                textBoxDescription.Text = GetAssemblyDescription();

                InitializeInfo();
                InitializeVersions();
            }
            catch (Exception exc)
            {
                // Only the message text is carried into the new exception; the inner exception is
                // not attached.
                throw new Exception("Failed to initialize data. " + exc.Message);
            }
        }

        /// <summary>
        /// Initialize info.
        /// </summary>
        private void InitializeInfo()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Product:" + m_separator + Application.ProductName);
                sb.AppendLine("Author:" + m_separator + "John Sample");
                // The year is taken from the clock at display time and appended after the
                // attribute text.
                sb.AppendLine("Copyright:" + m_separator + GetAssemblyCopyright() + " " + DateTime.Now.Year.ToString());
                
                textBoxInfo.Text = sb.ToString();
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to initialize info. " + exc.Message);
            }
        }

        /// <summary>
        /// Initialize versions.
        /// </summary>
        private void InitializeVersions()
        {
            try
            {
                AssemblyUtils assemblyUtils = new AssemblyUtils();
                // With no version entries, the text box keeps its designer text.
                if (assemblyUtils != null && assemblyUtils.VersionInfos != null && assemblyUtils.VersionInfos.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();

                    foreach (VersionInfo versionInfo in assemblyUtils.VersionInfos)
                    {
                        sb.AppendLine(versionInfo.AssemblyVersionStringPresentation + m_separator + versionInfo.AssemblyName);
                    }

                    textBoxVersions.Text = sb.ToString();
                }
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to initialize versions. " + exc.Message);
            }
        }

        #endregion

        #region Methods

        #region Assembly attributes

        /// <summary>
        /// Get assembly copyright.
        /// </summary>
        /// <returns></returns>
        private string GetAssemblyCopyright()
        {
            // Reads the attributes of the entry assembly, the running program, not of this
            // library. Returns an empty string when the attribute is absent.
            object[] attributes = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            if (attributes.Length == 0) return ""; else return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
        }

        /// <summary>
        /// Get assembly description.
        /// </summary>
        /// <returns></returns>
        private string GetAssemblyDescription()
        {
            object[] attributes = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            if (attributes.Length == 0) return ""; else return ((AssemblyDescriptionAttribute)attributes[0]).Description;
        }

        #endregion

        #region Events

        /// <summary>
        /// When form is shown.
        /// </summary>
        private void AboutView_Shown(object sender, EventArgs e)
        {
            // Puts keyboard focus on Close once the form is visible.
            buttonClose.Focus();
        }

        /// <summary>
        /// When clicked close button.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #endregion
    }
}
