using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using TigerSwLoadUtils.IEDInformation;
using TigerSwLoadUtils.IEDInformation.Definitions;
using TigerSwLoadUtils.IO;

namespace TigerSwLoadUtils.Forms
{
    /// <summary>
    /// Diagnostics form.
    /// </summary>
    public partial class DiagnosticsView : Form
    {
        #region Data members

        /// <summary>
        /// Menu manager.
        /// </summary>
        private MenuManager m_menuManager = null;

        /// <summary>
        /// True if it is required to compare IED value with 2D barcode value.
        /// </summary>
        private bool m_compareToBarcodeValue = false;
        
        #endregion

        #region Constructors and destructors

        /// <summary>
        /// Initializes a new instance of the DiagnosticsView class.
        /// </summary>
        /// <param name="title">Form title.</param>
        /// <param name="description">Form description.</param>
        /// <param name="menuManager">Menu manager.</param>
        /// <param name="compareToBarcodeValue">True if it is required to compare IED value with 2D barcode value.</param>
        public DiagnosticsView(string title, string description, MenuManager menuManager, bool compareToBarcodeValue)
        {
            // Every failure, from the designer setup or from loading data, reaches the caller as
            // one plain Exception whose message embeds the original message; the original
            // exception is not attached.
            try
            {
                InitializeComponent();

                // Must follow InitializeComponent, because it writes to the label, grid and tree
                // created there.
                InitializeData(title, description, menuManager, compareToBarcodeValue);
            }
            catch (Exception exception)
            {
                throw new Exception(string.Format("Failed to create diagnostics view. Exception message: {0}", exception.Message));
            }
        }

        /// <summary>
        /// Initializes a new instance of the  DiagnosticsView class.
        /// </summary>
        /// <param name="title">Form title.</param>
        /// <param name="description">Form description.</param>
        /// <param name="iedInfoFilePath">IED info xml file path.</param>
        /// <param name="compareToBarcodeValue">True if it is required to compare IED value with 2D barcode value.</param>
        public DiagnosticsView(string title, string description, string iedInfoFilePath, bool compareToBarcodeValue)
        {
            try
            {
                InitializeComponent();

                // Initialize menu manager.
                IEDInformation.MenuManager menuManager = new IEDInformation.MenuManager();
                // A load failure here surfaces as the wrapped "Failed to create diagnostics view"
                // exception, so no half-built form is returned.
                menuManager.Load(iedInfoFilePath);

                // Initialize data.
                InitializeData(title, description, menuManager, compareToBarcodeValue);
            }
            catch (Exception exception)
            {
                throw new Exception(string.Format("Failed to create diagnostics view. Exception message: {0}", exception.Message));
            }
        }

    #endregion

        #region Methods

        /// <summary>
        /// Initialize data.
        /// </summary>
        /// <param name="title">Form title.</param>
        /// <param name="description">Form description.</param>        
        /// <param name="menuManager">Menu manager.</param>
        /// <param name="compareToBarcodeValue">True if it is required to compare IED value with 2D barcode value.</param>
        private void InitializeData(string title, string description, MenuManager menuManager, bool compareToBarcodeValue )
        {
            // Set view title.
            this.Text = title;

            // Set description.
            labelDescription.Text = description;

            // Set compare to barcode flag value.
            m_compareToBarcodeValue = compareToBarcodeValue;

            // Initialize menu manager.
            InitMenuManager(menuManager);

            // Initialize data grid view.
            InitializeDataGridView();

            // Initialize tree view.
            InitializeTreeView();

            // Select root node.
            treeView.SelectedNode = treeView.Nodes[0];
            // The selection above raises AfterSelect, which fills the grid with the root's rows
            // before the form shows. It needs at least one top-level node; an empty tree makes the
            // indexer throw and the constructor fail.
            treeView.Focus();
        }        

        /// <summary>
        /// Init. menu manager.
        /// </summary>
        /// <param name="menuManager">Menu manager</param>
        private void InitMenuManager(MenuManager menuManager)
        {
            // Set menu manager.
            m_menuManager = menuManager;
        }

        /// <summary>
        /// Init. TreeView control
        /// </summary>
        private void InitializeTreeView()
        {
            // Convert MenuManager nodes to TreeNodes.
            ConvertXmlNodeToTreeNode(m_menuManager.Document, treeView.Nodes);
        }

        /// <summary>
        /// Convert XmlNode to TreeNode.
        /// </summary>
        /// <param name="xmlNode">XmlNode to be converted.</param>
        /// <param name="treeNodes">Converted TreeNodes.</param>
        private void ConvertXmlNodeToTreeNode(XmlNode xmlNode, TreeNodeCollection treeNodes)
        {
            // Recursive walk that mirrors the XML into the tree. Document, comment,
            // processing-instruction and declaration nodes make no tree node, but their children
            // are still walked into the same collection, so the document element becomes a
            // top-level node. Other nodes are read through their attributes and are expected to be
            // elements carrying a Name attribute.
            TreeNode treeNode = null;
            bool addNode = true;

            switch (xmlNode.NodeType)
            {
                case XmlNodeType.Comment:
                case XmlNodeType.Document:
                case XmlNodeType.ProcessingInstruction:
                case XmlNodeType.XmlDeclaration:
                    break;
                default:
                    // An IEDValue attribute marks a value leaf. It becomes a MenuNode whose key,
                    // taken from the element name, later fetches the IED and 2D values for the
                    // grid.
                    if (xmlNode.Attributes["IEDValue"] != null)
                    {
                        treeNode = new MenuNode(xmlNode.Attributes["Name"].Value, m_menuManager.GetKey(xmlNode.Name));
                        // ShowNodeToolTips is on, so the address, when present, shows on hover.
                        if (xmlNode.Attributes["Address"] != null) treeNode.ToolTipText = xmlNode.Attributes["Address"].Value;
                    }
                    else
                    {
                        // Check if additional info from definition file exist.
                        if (xmlNode.Attributes["AddAdditionalInfoFromDefinitions"] != null && xmlNode.Attributes["AddAdditionalInfoFromDefinitions"].Value == "True")
                        {
                            // The flag must be exactly "True" (ordinal, case-sensitive). When the
                            // manager reports no module data, the element and its whole subtree
                            // are left out.
                            addNode = m_menuManager.IsHWModuleDataAvailable(xmlNode);
                        }

                        if (addNode) treeNode = new TreeNode(xmlNode.Attributes["Name"].Value);
                    }

                    if (treeNode != null) treeNodes.Add(treeNode);
                    break;
            }

            // A dropped element is not descended into. An element kept without a tree node of its
            // own hands its children to the caller's collection, so they appear one level up.
            if (addNode)
            {
                foreach (XmlNode cnode in xmlNode.ChildNodes)
                {
                    if (treeNode != null) ConvertXmlNodeToTreeNode(cnode, treeNode.Nodes);
                    else ConvertXmlNodeToTreeNode(cnode, treeNodes);
                }
            }
        }

        /// <summary>
        /// Init. DataGridView control.
        /// </summary>
        private void InitializeDataGridView()
        {
            // Columns are declared by hand, since AutoGenerateColumns is off. Each
            // DataPropertyName must match a DataGridViewItem property or the column stays blank.
            try
            {
                // Set ReadOnly property.
                dataGridView.ReadOnly = true;

                // Set AutoGenerateColumns property.
                dataGridView.AutoGenerateColumns = false;

                // Init. name column.
                DataGridViewTextBoxColumn nameColumn = new DataGridViewTextBoxColumn();
                nameColumn.HeaderText = "Name";
                nameColumn.Name = "Name";
                nameColumn.DataPropertyName = "Name";
                nameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                // Add name column.
                dataGridView.Columns.Add(nameColumn);

                // Init. IED value column. 
                DataGridViewTextBoxColumn iedValueColumn = new DataGridViewTextBoxColumn();
                iedValueColumn.HeaderText = "IED value";
                iedValueColumn.Name = "IEDValue";
                // CellFormatting finds this column by the "IEDValue" data property name.
                iedValueColumn.DataPropertyName = "IEDValue";
                iedValueColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                // Add IED value column.
                dataGridView.Columns.Add(iedValueColumn);

                // The barcode column must be added straight after the IED value column.
                // CellFormatting reads it at the IED index plus one, and treats more than two
                // columns as meaning it exists.
                if (m_compareToBarcodeValue)
                {
                    // Init. barcode value column.
                    DataGridViewTextBoxColumn barcodeValueColumn = new DataGridViewTextBoxColumn();
                    barcodeValueColumn.HeaderText = "2D data";
                    barcodeValueColumn.Name = "BarcodeValue";
                    barcodeValueColumn.DataPropertyName = "BarcodeValue";
                    barcodeValueColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                    // Add barcode value column.
                    dataGridView.Columns.Add(barcodeValueColumn);
                }
            }
            catch (Exception exception)
            {
                throw new Exception("Failed to initialize DataGridView. " + exception.Message);
            }
        }

        /// <summary>
        /// Populate DataGridView control.
        /// </summary>
        /// <param name="items">Items to be added.</param>
        private void PopulateDataGridView(BindingList<DataGridViewItem> items)
        {
            // A new data source replaces the previous rows. Clearing CurrentCell keeps the first
            // cell from showing as selected.
            try
            {
                // Set items as data source for the grid view.
                dataGridView.DataSource = items;

                // Set CurrentCell property.
                dataGridView.CurrentCell = null;
            }
            catch (Exception exception)
            {
                throw new Exception("Failed to populate DataGridView.", exception);
            }
        }

        /// <summary>
        /// Get DataGridViewItems from TreeNode.
        /// </summary>
        /// <param name="node">TreeNode to be processed.</param>
        /// <param name="items">DataGridViewItems.</param>
        private void GetItemsForDataGridView(TreeNode node, ref BindingList<DataGridViewItem> items)
        {
            // Depth-first, in tree order: the node's own row first if it is a MenuNode, then every
            // descendant, whether expanded or not. Selecting a group holding two value leaves
            // gives two rows; selecting one leaf gives one. An exception ends the walk of that
            // subtree and keeps the rows added so far.
            try
            {
                if (node is MenuNode)
                {
                    Key key = ((MenuNode)node).Key;

                    // Create items.
                    items.Add(new DataGridViewItem(node.Text, m_menuManager.GetIEDValue(key), m_menuManager.GetBarcodeValue(key)));
                }

                // Check child nodes and create items.
                if ((node.Nodes != null) && (node.Nodes.Count > 0))
                {
                    foreach (TreeNode childNode in node.Nodes)
                    {
                        GetItemsForDataGridView(childNode, ref items);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Refresh DataGridView items.
        /// </summary>
        private void RefreshDataGridViewItems()
        {
            // A new list each time, so no rows carry over from the previous selection. With no
            // node selected nothing is added and the grid is emptied.
            BindingList<DataGridViewItem> items = new BindingList<DataGridViewItem>();         
          
            // Get items.
            GetItemsForDataGridView(treeView.SelectedNode, ref items);

            // Set DataGridView items.
            PopulateDataGridView(items);
        }
        #endregion

        #region Event Handling

        /// <summary>
        /// openToolStripMenuItem Click handler.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event data.</param>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens a separate, non-modal view on the chosen file, without the 2D column; this
            // view is left unchanged.
            List<FileType> fileTypes = new List<FileType>();
            fileTypes.Add(new FileType("IED info files", "xml"));

            // Browse file.            
            string filePath = BrowseUtils.BrowseFile(DialogType.Open, fileTypes, String.Empty, String.Empty);
            if (String.IsNullOrEmpty(filePath)) return;

            // Create diag. view.
            DiagnosticsView diagnosticsView = new DiagnosticsView("IED info", "IED info", filePath, false);
            diagnosticsView.Show();
            // Moved after Show, once CenterScreen placement has been applied. The new window then
            // sits 100 pixels right and down instead of exactly on top of a centred view.
            diagnosticsView.Left += 100;
            diagnosticsView.Top += 100;
        }

        /// <summary>
        /// saveToolStripMenuItem Click handler.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event data.</param>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.OverwritePrompt = true;
                saveFileDialog.DefaultExt = "xml";
                saveFileDialog.Filter = "XML file (*.xml)|*.xml|TXT file (*.txt)|*.txt";

                // Show dialog.
                DialogResult dialogResult = saveFileDialog.ShowDialog();
                if (dialogResult != DialogResult.OK) return;

                // Save data.
                string extension = Path.GetExtension(saveFileDialog.FileName).ToLower();
                // The lower-cased extension picks the format, so ".XML" also saves as XML. Any
                // other extension writes nothing.
                switch (extension)
                {
                    case ".xml":
                        m_menuManager.SaveToXml(saveFileDialog.FileName);
                        break;
                    case ".txt":
                        m_menuManager.SaveToTxt(saveFileDialog.FileName);
                        break;
                }
            }
            catch (Exception exception)
            {
                // A failed save is told, so nothing is taken as saved that was not written.
                MessageBox.Show(string.Format("Failed to save diagnostics. Exception message: {0}", exception.Message), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// exitToolStripMenuItem Click handler.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event data.</param>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // OK is the result a caller sees when the form was shown with ShowDialog.
            DialogResult = DialogResult.OK;
            Close();
        }
        
        /// <summary>
        /// treeView AfterSelect event handler.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event data.</param>
        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                RefreshDataGridViewItems();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// dataGridView CellFormatting event handler.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event data.</param>
        private void dataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // IED value column.
            if (dataGridView.Columns.Count > 2 && dataGridView.Columns[e.ColumnIndex].DataPropertyName == "IEDValue")
            {
                // Check cells values.
                if (dataGridView[e.ColumnIndex, e.RowIndex].Value != null && dataGridView[e.ColumnIndex + 1, e.RowIndex].Value != null)
                {
                    // Set color.
                    Color color;
                    // Green when the 2D value is "N/A" or both values match as exact,
                    // case-sensitive strings; red otherwise. For example, IED "1.2.0" against 2D
                    // "1.2" is red. A null in either cell leaves the default colour.
                    if (dataGridView[e.ColumnIndex + 1, e.RowIndex].Value.ToString() == "N/A" || dataGridView[e.ColumnIndex, e.RowIndex].Value.ToString() == dataGridView[e.ColumnIndex + 1, e.RowIndex].Value.ToString())
                        color = Color.Green; else color = Color.Red;

                    // Set colors.
                    dataGridView[e.ColumnIndex, e.RowIndex].Style.ForeColor = color;
                    // Both cells get the same colour so the pair reads as one result.
                    dataGridView[e.ColumnIndex + 1, e.RowIndex].Style.ForeColor = color;
                }
            }
        }

        /// <summary>
        /// buttonExpandAll Click event handler.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event data.</param>
        private void buttonExpandAll_Click(object sender, EventArgs e)
        {
            if (treeView != null)
            {
                treeView.ExpandAll();
                treeView.SelectedNode = treeView.Nodes[0];
                treeView.Focus();
                // Setting the node that is already selected raises no AfterSelect, so the grid is
                // refreshed here to show the root's rows.
                RefreshDataGridViewItems();
            }
        }

        /// <summary>
        /// buttonCollapseAll Click event handler.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event data.</param>
        private void buttonCollapseAll_Click(object sender, EventArgs e)
        {
            if (treeView != null)
            {
                treeView.CollapseAll();
                treeView.SelectedNode = treeView.Nodes[0];
                treeView.Focus();
                // Refreshed for the same reason as after Expand all.
                RefreshDataGridViewItems();
            }
        }

        /// <summary>
        /// buttonSave Click event handler.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event data.</param>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.OverwritePrompt = true;
                saveFileDialog.DefaultExt = "xml";
                saveFileDialog.Filter = "XML file (*.xml)|*.xml|TXT file (*.txt)|*.txt";

                // Show dialog.
                DialogResult dialogResult = saveFileDialog.ShowDialog();
                if (dialogResult != DialogResult.OK) return;

                // Save data.
                string extension = Path.GetExtension(saveFileDialog.FileName).ToLower();
                switch (extension)
                {
                    case ".xml":
                        m_menuManager.SaveToXml(saveFileDialog.FileName);
                        break;
                    case ".txt":
                        m_menuManager.SaveToTxt(saveFileDialog.FileName);
                        break;
                }
            }
            catch (Exception exception)
            {
                // A failed save is told, so nothing is taken as saved that was not written.
                MessageBox.Show(string.Format("Failed to save diagnostics. Exception message: {0}", exception.Message), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// buttonOK Click event handler.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event data.</param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Dialog result.
            DialogResult = DialogResult.OK;

            // Close view.
            Close();
        }

        #endregion
    }
}
