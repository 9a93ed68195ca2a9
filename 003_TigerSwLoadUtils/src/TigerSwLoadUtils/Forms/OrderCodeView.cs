using System;
using System.Windows.Forms;
using TigerSwLoadUtils.Rules.Helpers;
using TigerSwLoadUtils.Properties;

namespace TigerSwLoadUtils.Forms
{
    /// <summary>
    /// Shows a order code and its description from a orderCode.
    /// </summary>
    public partial class OrderCodeView : Form
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="orderCode"> Order code object. </param>
        public OrderCodeView(OrderCode orderCode)
        {
            // A null orderCode throws in InitDescription.
            _orderCode = orderCode;
            // Must run before the Init methods, which use the designer controls.
            InitializeComponent();
            InitDescription();
            InitDataGridView();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initialize description.
        /// </summary>
        private void InitDescription()
        {
            System.Drawing.Image image = null;
            string valid = string.Empty;

            // Replaces the designer's placeholder image and text.
            if (_orderCode.Valid)
            {
                image = global::TigerSwLoadUtils.Properties.Resources.valid;
                valid = "valid";
            }
            else
            {
                image = global::TigerSwLoadUtils.Properties.Resources.invalid;
                valid = "invalid";
            }

            pictureBoxValid.Image = image;

            labelValid.Text = _orderCode.Code + " is " + valid + " " + _orderCode.MaterialCode + " order code.";
        }

        /// <summary>
        /// Initialize the DataGridView.
        /// </summary>
        private void InitDataGridView()
        {
            //Tell the DataGridView not to autogenerate columns; they are created manually.
            dataGridView.AutoGenerateColumns = false;
            //Ths will anchor the DataGridView to the content of its columns.
            dataGridView.AutoSize = true;

            // AutoGenerateColumns is turned off before the DataSource is assigned. Otherwise the
            // grid would add its own columns for each OrderCodeCharacter property alongside the
            // three below.
            CreateBindingSource();
            CreateDataGridViewColumns();
        }

        /// <summary>
        /// Create a bindingsource to use with the order code.
        /// </summary>
        private void CreateBindingSource()
        {
            BindingSource source = new BindingSource();

            // Add each character to the binding source.
            foreach(OrderCodeCharacter character in _orderCode.Characters)
            {
                // Rows keep the order of Characters, one row per character entry.
                source.Add(character);
            }
            
            //Assigns our data source to the DataGridView.
            dataGridView.DataSource = source;
        }

        /// <summary>
        /// Creates the columns that will appear in the DataGridView.
        /// </summary>
        private void CreateDataGridViewColumns()
        {
            // Idex column.
            DataGridViewColumn indexColumn = new DataGridViewTextBoxColumn();
            // Each DataPropertyName must equal an OrderCodeCharacter property name exactly.
            indexColumn.DataPropertyName = "Indexes";
            indexColumn.Name = "Index";
            indexColumn.MinimumWidth = 50;
            // Fill weights 50, 70 and 300 total 420, so Description gets about 71% of the fill
            // width.
            indexColumn.FillWeight = 50;
            indexColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            indexColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            indexColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.Columns.Add(indexColumn);

            // Character column.
            DataGridViewColumn characterColumn = new DataGridViewTextBoxColumn();
            characterColumn.DataPropertyName = "Characters";
            characterColumn.Name = "Character(s)";
            characterColumn.MinimumWidth = 50;
            characterColumn.FillWeight = 70;
            characterColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            characterColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            characterColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.Columns.Add(characterColumn);

            // Description column.
            DataGridViewColumn descriptionColumn = new DataGridViewTextBoxColumn();
            descriptionColumn.DataPropertyName = "Description";
            descriptionColumn.Name = "Description";
            descriptionColumn.MinimumWidth = 50;
            descriptionColumn.FillWeight = 300;
            descriptionColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridView.Columns.Add(descriptionColumn);
        }

        #endregion

        #region Event handlers

        /// <summary> OK button, closes form. </summary>
        /// <param name="sender">  </param>
        /// <param name="e">  </param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Makes sure that first cell is not marked when form is shown.
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> event </param>
        private void OrderCodeView_Load(object sender, EventArgs e)
        {
            // Column 1 of row 0, so the order code needs at least one character; with none, this
            // throws when the form loads.
            dataGridView[1, 0].Selected = true; // First select something just to make ClearSelection work.
            dataGridView.ClearSelection();
        }

        /// <summary>
        /// Copies DataGridView content to the clipboard.
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> event </param>
        private void buttonCopyToClipboard_Click(object sender, EventArgs e)
        {
            // With nothing selected, GetClipboardContent returns null and SetDataObject would
            // throw. The user must select cells first, since selection is cleared on load.
            if (dataGridView.GetCellCount(DataGridViewElementStates.Selected) > 0)
            {
                Clipboard.SetDataObject(dataGridView.GetClipboardContent());
            }
        }

        #endregion

        #region Fields

        private OrderCode _orderCode = null;

        #endregion
    }
}
