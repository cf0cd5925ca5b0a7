/*
 * Lists the error log's rows by date and text, deletes the selected rows, and writes those
 * deletions when the window closes. The constructor builds a resident data set holding one
 * ErrorLog table and loads it. The Load event fills the list view from that table. The delete
 * button deletes rows by the id kept in each item's Tag, then rebuilds the list. Closing saves,
 * removes the data set from the framework, and stores the window's size, location and columns.
 */
#region Using directives
using System;
using System.Drawing;
using System.Windows.Forms;

using Galnelin.Executables.N10010.Database.Readonly.Errors;

using Galnelin.Frameworks.N400005.Data;
#endregion

namespace Galnelin.Executables.N10010.Forms
{
	internal class ErrorlogForm : Form
	{
		private DataSet data;
		private ErrorLog log;

		private System.ComponentModel.IContainer components;
		private ToolStripButton toolStripDelete;
		private StatusStrip statusStrip1;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader1;
		private ListView listView1;
		private ToolStripButton toolStripClose;
		private ToolStrip toolStrip1;

		internal ErrorlogForm()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			// Each window owns this data set and removes it when closing.
			data = Framework.CreateDataSet("errors", Properties.DataProvider, ResidencyType.Resident);
			log = new ErrorLog();
			data.Tables.Add(log);

			data.Load();
		}

		private void LoadData()
		{
			// Only rows in the Original state are listed. The delete handler calls this again
			// after deleting, so the list follows the table's row states.
			DataView view = new DataView(log, DataRowState.Original);

			listView1.BeginUpdate();
			// Each call rebuilds the whole list, so old items are cleared first.
			listView1.Items.Clear();
			foreach (DataRow row in view.Rows)
			{
				ErrorLog.ErrorItem error = (ErrorLog.ErrorItem)row;

				ListViewItem item = new ListViewItem();
				// The ID in Tag lets the delete handler find the row without matching on displayed
				// text.
				item.Tag = error.ErrorID;
				item.Text = error.Date.ToString();
				item.SubItems.Add(error.Error);

				listView1.Items.Add(item);
			}
			listView1.EndUpdate();
		}

		private void ErrorlogFormLoad(object sender, EventArgs e)
		{
			LoadData();

			Properties.Settings.SetFormSize(this);
			Properties.Settings.SetFormLocation(this);
			// Restores the widths and order that closing stored; AllowColumnReorder lets the user
			// change the order.
			Properties.Settings.SetColumnProperties(listView1);
		}

		private void ToolStripCloseClick(object sender, EventArgs e)
		{
			Close();
		}

		private void ToolStripDeleteClick(object sender, EventArgs e)
		{
			ListView.SelectedListViewItemCollection items = listView1.SelectedItems;
			if (items.Count == 0)
			{
				return;
			}

			Cursor = Cursors.WaitCursor;

			// The list is rebuilt only after this loop, so the selection being enumerated does not
			// change while rows are deleted.
			foreach (ListViewItem item in items)
			{
				// Tag must hold a boxed int error ID; unboxing any other type here throws.
				log.Delete((int)item.Tag);
			}

			LoadData();

			Cursor = Cursors.Default;
		}

		private void ErrorlogFormFormClosing(object sender, FormClosingEventArgs e)
		{
			// Deletions are written only here, and the data set must be saved before it is removed
			// from the framework.
			data.Save();
			Framework.Remove(data);

			Properties.Settings.StoreFormSize(this);
			Properties.Settings.StoreFormLocation(this);
			Properties.Settings.StoreColumnProperties(listView1);
		}

		private void ListView1SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView.SelectedListViewItemCollection items = listView1.SelectedItems;
			// The button starts disabled and is enabled while at least one item is selected.
			toolStripDelete.Enabled = (items.Count > 0 ? true : false);
		}

		#region Windows Forms Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			toolStrip1 = new ToolStrip();
			toolStripClose = new ToolStripButton();
			toolStripDelete = new ToolStripButton();
			listView1 = new ListView();
			columnHeader1 = new ColumnHeader();
			columnHeader2 = new ColumnHeader();
			statusStrip1 = new StatusStrip();
			toolStrip1.SuspendLayout();
			SuspendLayout();
			// 
			// toolStrip1
			// 
			toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
			toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripClose, toolStripDelete });
			toolStrip1.Location = new Point(0, 0);
			toolStrip1.Name = "toolStrip1";
			toolStrip1.Size = new Size(544, 25);
			toolStrip1.TabIndex = 0;
			toolStrip1.Text = "toolStrip1";
			// 
			// toolStripClose
			// 
			toolStripClose.DisplayStyle = ToolStripItemDisplayStyle.Text;
			toolStripClose.ImageTransparentColor = Color.Magenta;
			toolStripClose.Name = "toolStripClose";
			toolStripClose.Size = new Size(37, 22);
			toolStripClose.Text = "Close";
			toolStripClose.Click += new EventHandler(ToolStripCloseClick);
			// 
			// toolStripDelete
			// 
			toolStripDelete.DisplayStyle = ToolStripItemDisplayStyle.Text;
			toolStripDelete.Enabled = false;
			toolStripDelete.Name = "toolStripDelete";
			toolStripDelete.Size = new Size(42, 22);
			toolStripDelete.Text = "Delete";
			toolStripDelete.Click += new EventHandler(ToolStripDeleteClick);
			// 
			// listView1
			// 
			listView1.AllowColumnReorder = true;
			listView1.Columns.AddRange(new ColumnHeader[] { columnHeader1, columnHeader2 });
			listView1.Dock = DockStyle.Fill;
			listView1.FullRowSelect = true;
			listView1.HideSelection = false;
			listView1.Location = new Point(0, 25);
			listView1.Name = "listView1";
			listView1.ShowGroups = false;
			listView1.Size = new Size(544, 303);
			listView1.TabIndex = 1;
			listView1.UseCompatibleStateImageBehavior = false;
			listView1.View = View.Details;
			listView1.SelectedIndexChanged += new EventHandler(ListView1SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			columnHeader1.Text = "Date";
			columnHeader1.Width = 90;
			// 
			// columnHeader2
			// 
			columnHeader2.Text = "Error";
			columnHeader2.Width = 408;
			// 
			// statusStrip1
			// 
			statusStrip1.Location = new Point(0, 328);
			statusStrip1.Name = "statusStrip1";
			statusStrip1.Size = new Size(544, 22);
			statusStrip1.TabIndex = 2;
			statusStrip1.Text = "statusStrip1";
			// 
			// ErrorlogForm
			// 
			AutoScaleDimensions = new SizeF(6F, 14F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(544, 350);
			Controls.Add(listView1);
			Controls.Add(statusStrip1);
			Controls.Add(toolStrip1);
			Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			Name = "ErrorlogForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			Text = "Error log";
			FormClosing += new FormClosingEventHandler(ErrorlogFormFormClosing);
			Load += new EventHandler(ErrorlogFormLoad);
			toolStrip1.ResumeLayout(false);
			toolStrip1.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion
	}
}
