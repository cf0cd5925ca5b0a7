/*
 * Lists stored error entries and lets the user delete the selected ones or every listed one. The
 * constructor builds a resident data set holding only the ErrorLog table and loads it. LoadData
 * fills the list from the rows still in the Original state and tags each item with its ErrorID.
 * Both delete handlers pass those ids to log.Delete and then call LoadData, so deleted rows leave
 * the list at once. The deletions reach storage only when the closing handler saves the data set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Galnelin.Frameworks.N400005.Configuration;
using Galnelin.Executables.N100003.Data;

namespace Galnelin.Executables.N100003.Forms
{
	/// <summary>
	/// Lists the stored error entries. The data set is loaded in the constructor, and saved and
	/// removed from the framework when the form closes.
	/// </summary>
	internal class ErrorlogForm : Form
	{
		private Frameworks.N400005.Data.DataSet data;
		private ErrorLog log;
		private IContainer components;
		private ToolStripButton toolStripClear;
		private ToolStripButton toolStripDelete;
		private StatusStrip statusStrip1;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader1;
		private ListView listView1;
		private ToolStripButton toolStripClose;
		private ToolStrip toolStrip1;

		#region Constructor
		internal ErrorlogForm()
		{
			InitializeComponent();
			data = Frameworks.N400005.Data.Framework.CreateDataSet("errors", Resources.dProvider, Frameworks.N400005.Data.ResidencyType.Resident);
			log = new ErrorLog();
			data.Tables.Add(log);
			data.Load();
		}
		#endregion
		
		#region Private methods
		/// <summary>
		/// This can be called any number of times: it clears the list first, so rebuilding after a
		/// delete never shows an entry twice.
		/// </summary>
		private void LoadData()
		{
			// The stored rows are listed: loaded rows are in the Original state.
			Frameworks.N400005.Data.DataView view = new Frameworks.N400005.Data.DataView(log, Frameworks.N400005.Data.DataRowState.Original);
			// Redraw is suspended while the list is rebuilt, and resumed by EndUpdate below.
			listView1.BeginUpdate();
			listView1.Items.Clear();
			ErrorLog.ErrorItem item;
			ListViewItem li;
			foreach(Frameworks.N400005.Data.DataRow dr in view.Rows)
			{
				item = (ErrorLog.ErrorItem) dr;
				li = new ListViewItem();
				// The Tag keeps the ErrorID, which ClearItems casts back to int to delete the
				// entry.
				li.Tag = item.ErrorID;

				li.Text = item.Date.ToString();
				li.SubItems.Add(item.Error);
				
				listView1.Items.Add(li);
			}
			listView1.EndUpdate();
		}
		private void ClearItems()
		{
			ListView.SelectedListViewItemCollection list = listView1.SelectedItems;
			// With nothing selected, the log is left untouched.
			if(list.Count == 0)
				return;

			// Only the table changes here; the list keeps its items until the caller runs
			// LoadData, so the loop over SelectedItems is not disturbed.
			foreach (ListViewItem li in list)
				log.Delete((int)li.Tag);
		}
		
		#endregion
		
		#region Events
		private void ErrorlogFormLoad(object sender, EventArgs e)
		{
			LoadData();
			Resources.Settings.SetFormSize(this);
			Resources.Settings.SetFormLocation(this);
			Resources.Settings.SetColumnProperties(listView1);
		}
		/// <summary>
		/// These settings are restored in the Load handler, so both handlers must cover the same
		/// size, location and column properties.
		/// </summary>
		private void ErrorlogFormFormClosing(object sender, FormClosingEventArgs e)
		{
			// Deletions made with Delete or Clear are written only by this save. Closing the
			// window is what commits them.
			data.Save();
			Frameworks.N400005.Data.Framework.Remove(data);

			Resources.Settings.StoreFormSize(this);
			Resources.Settings.StoreFormLocation(this);
			Resources.Settings.StoreColumnProperties(listView1);
		}
		private void ToolStripCloseClick(object sender, EventArgs e)
		{
			Close();
		}
		private void ToolStripDeleteClick(object sender, EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			// ClearItems works on the current selection, and LoadData then rebuilds the list from
			// the rows that remain.
			ClearItems();
			LoadData();
			Cursor = Cursors.Default;
		}
		private void ListView1SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView.SelectedListViewItemCollection list = listView1.SelectedItems;
			// The Delete button starts disabled and is enabled only while at least one item is
			// selected.
			toolStripDelete.Enabled = (list.Count > 0);
		}
		private void ToolStripClearClick(object sender, EventArgs e)
		{
			// Clear removes every listed entry; Delete only the selected ones.
			Cursor = Cursors.WaitCursor;
			// Only the items shown at the last LoadData are deleted, because the loop takes its
			// ids from the list and not from the table.
			foreach (ListViewItem li in listView1.Items)
				log.Delete((int)li.Tag);
			LoadData();
			Cursor = Cursors.Default;
		}
		
		#endregion

		#region "Disposer"
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never assigns components, so it stays null and only the base
			// Dispose does any work.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripClear = new System.Windows.Forms.ToolStripButton();
            this.toolStripDelete = new System.Windows.Forms.ToolStripButton();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripClose,
            this.toolStripClear,
            this.toolStripDelete});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(544, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripClose
            // 
            this.toolStripClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripClose.Name = "toolStripClose";
            this.toolStripClose.Size = new System.Drawing.Size(37, 22);
            this.toolStripClose.Text = "Close";
            this.toolStripClose.Click += new System.EventHandler(this.ToolStripCloseClick);
            // 
            // toolStripClear
            // 
            this.toolStripClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripClear.Name = "toolStripClear";
            this.toolStripClear.Size = new System.Drawing.Size(36, 22);
            this.toolStripClear.Text = "Clear";
            this.toolStripClear.Click += new System.EventHandler(this.ToolStripClearClick);
            // 
            // toolStripDelete
            // 
            this.toolStripDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDelete.Enabled = false;
            this.toolStripDelete.Name = "toolStripDelete";
            this.toolStripDelete.Size = new System.Drawing.Size(42, 22);
            this.toolStripDelete.Text = "Delete";
            this.toolStripDelete.Click += new System.EventHandler(this.ToolStripDeleteClick);
            // 
            // listView1
            // 
            this.listView1.AllowColumnReorder = true;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(0, 25);
            this.listView1.Name = "listView1";
            this.listView1.ShowGroups = false;
            this.listView1.Size = new System.Drawing.Size(544, 303);
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.ListView1SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Date";
            this.columnHeader1.Width = 90;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Error";
            this.columnHeader2.Width = 408;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 328);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(544, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // ErrorlogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(544, 350);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ErrorlogForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Error log";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ErrorlogFormFormClosing);
            this.Load += new System.EventHandler(this.ErrorlogFormLoad);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
