/*
 * Shows the events held by an event manager in a grid, filtered by three check boxes for messages,
 * warnings and errors. RefreshDataGridView rebuilds the bound list from the manager each time a
 * filter changes, a file is opened or the events are cleared. It then sorts the grid by the
 * timestamp column. The stored sort direction follows header clicks, so each rebuild keeps the
 * order the user last chose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TigerSwLoadUtils.Lists;
using TigerSwLoadUtils.Reporting;

namespace TigerSwLoadUtils.Forms
{
	public class EventView : Form
	{
		#region Private attributes
		private const string EVENT_FILE_FILTER = "Event files (*.xml)|*.xml|All files (*.*)|*.*";
		private TigerSwLoadUtils.Reporting.EventManager m_eventManager = null;
		/// <summary>
		/// Starts ascending. The header click handler flips it, and RefreshDataGridView applies it
		/// again after each rebuild.
		/// </summary>
		private ListSortDirection m_sortDirection = ListSortDirection.Ascending;
		private CheckBox checkBoxShowMessages;
		private CheckBox checkBoxShowWarnings;
		private CheckBox checkBoxShowErrors;
		private GroupBox groupBoxShow;
		private DataGridView dataGridViewEvents;
		private MenuStrip menuStrip;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStripMenuItem toolStripMenuItemSave;
		private ToolStripMenuItem toolStripMenuItemExit;
		private StatusStrip statusStrip;
		private ToolStripMenuItem editToolStripMenuItem;
		private ToolStripMenuItem clearAllEventsToolStripMenuItem;
		private ToolStripStatusLabel toolStripStatusLabelVersion;
		private ToolStripMenuItem toolStripMenuItemOpen;
		private ToolStripSeparator toolStripSeparatorFile;
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Constructors
		public EventView( TigerSwLoadUtils.Reporting.EventManager eventManager )
		{
			// A null manager throws before any control exists, because every handler below calls
			// into the manager without checking it.
			if( eventManager != null )
				m_eventManager = eventManager;
			else
				throw new Exception( "Event manager cannot be null!" );

			// Must run before InitializeDataGridView, which reads the check boxes and the grid
			// this call creates.
			this.InitializeComponent();
			this.InitializeDataGridView();
		}
		#endregion

		#region Private methods
		private void InitializeDataGridView()
		{
			// Only the three columns added below appear. The timestamp column must stay first,
			// because RefreshDataGridView and the header click handler both refer to it as column
			// 0.
			this.dataGridViewEvents.AutoGenerateColumns = false;

			this.AddTextBoxColumnToDataGridView( "Timestamp", "EventTimestamp", DataGridViewColumnSortMode.Automatic, DataGridViewAutoSizeColumnMode.DisplayedCells );
			this.AddTextBoxColumnToDataGridView( "Type", "Type", DataGridViewColumnSortMode.NotSortable, DataGridViewAutoSizeColumnMode.NotSet );
			this.AddTextBoxColumnToDataGridView( "Description", "Description", DataGridViewColumnSortMode.NotSortable, DataGridViewAutoSizeColumnMode.Fill );
			
			this.RefreshDataGridView();
			// Clears the cell the binding selected, so the grid opens with no row selected.
			this.dataGridViewEvents.CurrentCell = null;
		}

		private void AddTextBoxColumnToDataGridView( string headerText, string dataPropertyName, DataGridViewColumnSortMode sortMode, DataGridViewAutoSizeColumnMode columnMode )
		{
			DataGridViewTextBoxColumn textBoxColumn = new DataGridViewTextBoxColumn();
			textBoxColumn.HeaderText = headerText;
			// The column name is the bound property name, so a column can be looked up by that
			// property.
			textBoxColumn.Name = dataPropertyName;
			textBoxColumn.DataPropertyName = dataPropertyName;
			textBoxColumn.SortMode = sortMode;
			textBoxColumn.AutoSizeMode = columnMode;

			this.dataGridViewEvents.Columns.Add( textBoxColumn );
		}

		private void RefreshDataGridView()
		{
			// A new list is built on every call rather than edited in place. Before the sort,
			// messages come first, then warnings, then errors. With all three boxes unchecked, the
			// grid binds to an empty list.
			SortableBindingList<Event> events = new SortableBindingList<TigerSwLoadUtils.Reporting.Event>();

			// Add messages
			if( this.checkBoxShowMessages.Checked )
			{
				SortableBindingList<Event> messages = m_eventManager.GetEvents( EventType.Message );
				foreach( Event message in messages )
				{
					events.Add( message );
				}
			}

			// Add warnings
			if( this.checkBoxShowWarnings.Checked )
			{
				SortableBindingList<Event> warnings = m_eventManager.GetEvents( EventType.Warning );
				foreach( Event warning in warnings )
				{
					events.Add( warning );
				}
			}

			// Add errors
			if( this.checkBoxShowErrors.Checked )
			{
				SortableBindingList<Event> errors = m_eventManager.GetEvents( EventType.Error );
				foreach( Event error in errors )
				{
					events.Add( error );
				}
			}

			this.dataGridViewEvents.DataSource = events;
			// Rebinding drops the grid's sort, so the stored direction is applied again. For
			// example, after one header click, a filter change re-sorts the rows newest first if
			// timestamps sort chronologically.
			this.dataGridViewEvents.Sort( dataGridViewEvents.Columns[ 0 ], m_sortDirection );
		}
		#endregion

		#region Control events
		private void toolStripMenuItemOpen_Click( object sender, EventArgs e )
		{
			using( OpenFileDialog dialog = new OpenFileDialog() )
			{
				dialog.Filter = EVENT_FILE_FILTER;
				// Cancelling returns before both the load and the refresh, so the grid stays as it
				// was.
				if( dialog.ShowDialog( this ) != DialogResult.OK )
					return;

				m_eventManager.Open( dialog.FileName );
			}
			// Runs after the using block, so the dialog is disposed before the grid is rebuilt.
			this.RefreshDataGridView();
		}

		private void toolStripMenuItemSave_Click( object sender, EventArgs e )
		{
			using( SaveFileDialog dialog = new SaveFileDialog() )
			{
				dialog.Filter = EVENT_FILE_FILTER;
				// Saving does not change the manager's events, so no refresh follows.
				if( dialog.ShowDialog( this ) == DialogResult.OK )
					m_eventManager.Save( dialog.FileName );
			}
		}

		private void toolStripMenuItemExit_Click( object sender, EventArgs e )
		{
			this.Close();
		}

		private void clearAllEventsToolStripMenuItem_Click( object sender, EventArgs e )
		{
			m_eventManager.Clear();
			// Without this refresh, the grid would keep showing the list bound before the clear.
			this.RefreshDataGridView();
		}

		private void checkBoxShowMessages_CheckedChanged( object sender, EventArgs e )
		{
			this.RefreshDataGridView();
		}

		private void checkBoxShowWarnings_CheckedChanged( object sender, EventArgs e )
		{
			this.RefreshDataGridView();
		}

		private void checkBoxShowErrors_CheckedChanged( object sender, EventArgs e )
		{
			this.RefreshDataGridView();
		}

		private void dataGridViewEvents_ColumnHeaderMouseClick( object sender, DataGridViewCellMouseEventArgs e )
		{
			// Tracks left clicks on the timestamp header, the only ones the grid sorts on, so the
			// stored direction follows the grid's own toggling for the next refresh.
			if( e.ColumnIndex == 0 && e.Button == MouseButtons.Left )
			{
				// With the first click, Ascending becomes Descending, and the next click turns it
				// back.
				switch( m_sortDirection )
				{
					case ListSortDirection.Ascending:
						m_sortDirection = ListSortDirection.Descending;
						break;
					case ListSortDirection.Descending:
						m_sortDirection = ListSortDirection.Ascending;
						break;
				}
			}
		}
		#endregion

		#region Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The check allows for components never having been assigned. Base disposal runs
			// either way.
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkBoxShowMessages = new System.Windows.Forms.CheckBox();
			this.checkBoxShowWarnings = new System.Windows.Forms.CheckBox();
			this.checkBoxShowErrors = new System.Windows.Forms.CheckBox();
			this.groupBoxShow = new System.Windows.Forms.GroupBox();
			this.dataGridViewEvents = new System.Windows.Forms.DataGridView();
			this.menuStrip = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemSave = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clearAllEventsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabelVersion = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripMenuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorFile = new System.Windows.Forms.ToolStripSeparator();
			this.groupBoxShow.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewEvents)).BeginInit();
			this.menuStrip.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkBoxShowMessages
			// 
			this.checkBoxShowMessages.AutoSize = true;
			this.checkBoxShowMessages.Checked = true;
			this.checkBoxShowMessages.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxShowMessages.Location = new System.Drawing.Point(6, 19);
			this.checkBoxShowMessages.Name = "checkBoxShowMessages";
			this.checkBoxShowMessages.Size = new System.Drawing.Size(74, 17);
			this.checkBoxShowMessages.TabIndex = 0;
			this.checkBoxShowMessages.Text = "Messages";
			this.checkBoxShowMessages.UseVisualStyleBackColor = true;
			this.checkBoxShowMessages.CheckedChanged += new System.EventHandler(this.checkBoxShowMessages_CheckedChanged);
			// 
			// checkBoxShowWarnings
			// 
			this.checkBoxShowWarnings.AutoSize = true;
			this.checkBoxShowWarnings.Checked = true;
			this.checkBoxShowWarnings.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxShowWarnings.Location = new System.Drawing.Point(86, 19);
			this.checkBoxShowWarnings.Name = "checkBoxShowWarnings";
			this.checkBoxShowWarnings.Size = new System.Drawing.Size(71, 17);
			this.checkBoxShowWarnings.TabIndex = 1;
			this.checkBoxShowWarnings.Text = "Warnings";
			this.checkBoxShowWarnings.UseVisualStyleBackColor = true;
			this.checkBoxShowWarnings.CheckedChanged += new System.EventHandler(this.checkBoxShowWarnings_CheckedChanged);
			// 
			// checkBoxShowErrors
			// 
			this.checkBoxShowErrors.AutoSize = true;
			this.checkBoxShowErrors.Checked = true;
			this.checkBoxShowErrors.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxShowErrors.Location = new System.Drawing.Point(163, 19);
			this.checkBoxShowErrors.Name = "checkBoxShowErrors";
			this.checkBoxShowErrors.Size = new System.Drawing.Size(53, 17);
			this.checkBoxShowErrors.TabIndex = 2;
			this.checkBoxShowErrors.Text = "Errors";
			this.checkBoxShowErrors.UseVisualStyleBackColor = true;
			this.checkBoxShowErrors.CheckedChanged += new System.EventHandler(this.checkBoxShowErrors_CheckedChanged);
			// 
			// groupBoxShow
			// 
			this.groupBoxShow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxShow.Controls.Add(this.checkBoxShowMessages);
			this.groupBoxShow.Controls.Add(this.checkBoxShowErrors);
			this.groupBoxShow.Controls.Add(this.checkBoxShowWarnings);
			this.groupBoxShow.Location = new System.Drawing.Point(12, 27);
			this.groupBoxShow.Name = "groupBoxShow";
			this.groupBoxShow.Size = new System.Drawing.Size(668, 46);
			this.groupBoxShow.TabIndex = 3;
			this.groupBoxShow.TabStop = false;
			this.groupBoxShow.Text = "Show";
			// 
			// dataGridViewEvents
			// 
			this.dataGridViewEvents.AllowUserToAddRows = false;
			this.dataGridViewEvents.AllowUserToDeleteRows = false;
			this.dataGridViewEvents.AllowUserToResizeRows = false;
			this.dataGridViewEvents.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridViewEvents.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewEvents.Location = new System.Drawing.Point(12, 79);
			this.dataGridViewEvents.Name = "dataGridViewEvents";
			this.dataGridViewEvents.Size = new System.Drawing.Size(668, 369);
			this.dataGridViewEvents.TabIndex = 4;
			this.dataGridViewEvents.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewEvents_ColumnHeaderMouseClick);
			// 
			// menuStrip
			// 
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem});
			this.menuStrip.Location = new System.Drawing.Point(0, 0);
			this.menuStrip.Name = "menuStrip";
			this.menuStrip.Size = new System.Drawing.Size(692, 24);
			this.menuStrip.TabIndex = 7;
			this.menuStrip.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemOpen,
            this.toolStripMenuItemSave,
            this.toolStripSeparatorFile,
            this.toolStripMenuItemExit});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
			this.fileToolStripMenuItem.Text = "File";
			// 
			// toolStripMenuItemSave
			// 
			this.toolStripMenuItemSave.Name = "toolStripMenuItemSave";
			this.toolStripMenuItemSave.Size = new System.Drawing.Size(152, 22);
			this.toolStripMenuItemSave.Text = "Save...";
			this.toolStripMenuItemSave.Click += new System.EventHandler(this.toolStripMenuItemSave_Click);
			// 
			// toolStripMenuItemExit
			// 
			this.toolStripMenuItemExit.Name = "toolStripMenuItemExit";
			this.toolStripMenuItemExit.Size = new System.Drawing.Size(152, 22);
			this.toolStripMenuItemExit.Text = "Exit";
			this.toolStripMenuItemExit.Click += new System.EventHandler(this.toolStripMenuItemExit_Click);
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearAllEventsToolStripMenuItem});
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
			this.editToolStripMenuItem.Text = "Edit";
			// 
			// clearAllEventsToolStripMenuItem
			// 
			this.clearAllEventsToolStripMenuItem.Name = "clearAllEventsToolStripMenuItem";
			this.clearAllEventsToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
			this.clearAllEventsToolStripMenuItem.Text = "Clear all events...";
			this.clearAllEventsToolStripMenuItem.Click += new System.EventHandler(this.clearAllEventsToolStripMenuItem_Click);
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelVersion});
			this.statusStrip.Location = new System.Drawing.Point(0, 451);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new System.Drawing.Size(692, 22);
			this.statusStrip.TabIndex = 8;
			this.statusStrip.Text = "statusStrip1";
			// 
			// toolStripStatusLabelVersion
			// 
			this.toolStripStatusLabelVersion.Name = "toolStripStatusLabelVersion";
			this.toolStripStatusLabelVersion.Size = new System.Drawing.Size(46, 17);
			this.toolStripStatusLabelVersion.Text = "Version";
			// 
			// toolStripMenuItemOpen
			// 
			this.toolStripMenuItemOpen.Name = "toolStripMenuItemOpen";
			this.toolStripMenuItemOpen.Size = new System.Drawing.Size(152, 22);
			this.toolStripMenuItemOpen.Text = "Open...";
			this.toolStripMenuItemOpen.Click += new System.EventHandler(this.toolStripMenuItemOpen_Click);
			// 
			// toolStripSeparatorFile
			// 
			this.toolStripSeparatorFile.Name = "toolStripSeparatorFile";
			this.toolStripSeparatorFile.Size = new System.Drawing.Size(149, 6);
			// 
			// EventView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(692, 473);
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.dataGridViewEvents);
			this.Controls.Add(this.groupBoxShow);
			this.Controls.Add(this.menuStrip);
			this.MainMenuStrip = this.menuStrip;
			this.MinimumSize = new System.Drawing.Size(700, 500);
			this.Name = "EventView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Event viewer";
			this.groupBoxShow.ResumeLayout(false);
			this.groupBoxShow.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewEvents)).EndInit();
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
