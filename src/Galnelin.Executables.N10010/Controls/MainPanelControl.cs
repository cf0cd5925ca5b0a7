/*
 * Lists clients in a list view and shows the selected client's services and groups in two
 * DetailControl boxes on a side panel. One resident data set holds three tables: LoadData refills
 * the client table and rebuilds the list, while a change of selection filters and loads only the
 * service and group tables for that client before refilling the boxes. Each list item's Tag holds
 * its ClientID as an int, which the edit, delete and locate paths read back. New, edit and delete
 * go through a client editor dialog or a Delete call, then reload the list and, after a new client
 * or an edit, reselect that client.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Galnelin.Executables.N10010.Database.Readonly.Clients;
using Galnelin.Executables.N10010.Database.Readonly.Group;
using Galnelin.Executables.N10010.Database.Readonly.Service;
using Galnelin.Executables.N10010.Forms;
using Galnelin.Executables.N10010.Policy;
using Galnelin.Frameworks.N400005.Data;

namespace Galnelin.Executables.N10010.Controls
{
	/// <summary>
	/// Summary description for MainPanelControl.
	/// </summary>
	internal class MainPanelControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Name passed to Framework.CreateDataSet for this panel's data set.
		/// </summary>
		private const string DATANAME = "clientdisplay";
		private DetailPanelControl clientdetails;
		private DetailControl servicedetail;
		private DetailControl groupdetail;
		// Client display
		private DataSet data;
		/// <summary>
		/// Client rows for the list; services and groups are the per-client detail tables.
		/// </summary>
		private MaxiClientList clients;
		private MiniClientServices css;
		private ClientGroups cgs;
		/// <summary>
		/// Set while the detail tables load, so a selection event raised during that work returns
		/// early.
		/// </summary>
		private bool caching;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pDeleteClient;
		private System.Windows.Forms.Panel pNewClient;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		internal System.Windows.Forms.ListView listView1;

		internal MainPanelControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Docked right inside panel2, beside the list.
			clientdetails = new DetailPanelControl();
			clientdetails.Dock = DockStyle.Right;
			clientdetails.Size = new Size(200, 200);

			panel2.Controls.Add(clientdetails);
			// Fill-docked controls must be laid out after the side panel to take only the
			// remaining space, hence bringing the list to the front.
			listView1.BringToFront();

			servicedetail = new DetailControl();
			servicedetail.Title = "Services";
			clientdetails.AddControl(servicedetail);
			// With no rows queued yet, this sizes each box to the height of its title alone.
			servicedetail.UpdateLayout();

			groupdetail = new DetailControl();
			groupdetail.Title = "Groups";
			clientdetails.AddControl(groupdetail);
			groupdetail.UpdateLayout();

			data = Framework.CreateDataSet(DATANAME, Properties.DataProvider, ResidencyType.Resident);

			// Each table is kept resident and added to the data set, so data.Load fills all three.
			clients = new MaxiClientList();
			clients.KeepResident();

			css = new MiniClientServices();
			css.KeepResident();

			cgs = new ClientGroups();
			cgs.KeepResident();

			data.Tables.AddRange(new DataTable[]
				{ clients, css, cgs });
		}

		private void LoadData()
		{
			Cursor = Cursors.WaitCursor;
			// Clears old client rows so the load does not add to the previous set.
			clients.Rows.Clear();

			data.Load();

			// Only rows in the Original state are listed, sorted through the view.
			DataView view = new DataView(clients, DataRowState.Original);
			view.Sort();

			listView1.BeginUpdate();
			listView1.Items.Clear();

			// Items are collected first and added in one AddRange inside BeginUpdate/EndUpdate.
			ArrayList list = new ArrayList();

			foreach(MaxiClientList.Client c in view.Rows)
			{
				ListViewItem l = new ListViewItem();
				l.Tag = c.ClientID;
				l.Text = c.FullName;
				l.SubItems.Add(c.Address);
				l.SubItems.Add(c.City);
				l.SubItems.Add(c.State);
				l.SubItems.Add(c.PostalCode);
				list.Add(l);
			}

			listView1.Items.AddRange((ListViewItem[])list.ToArray(typeof(ListViewItem)));

			listView1.EndUpdate();

			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Returns true only when the dialog closes with OK; the dialog is disposed in both cases.
		/// </summary>
		private bool EditClient(int clientid)
		{
			ClientEditorForm cef = new ClientEditorForm();
			cef.LoadClient(clientid);
			bool retval = false;

			if (cef.ShowDialog(this) == DialogResult.OK)
				retval = true;

			cef.Dispose();

			return retval;
		}

		private void DeleteClient()
		{
			ListView.SelectedListViewItemCollection items = listView1.SelectedItems;

			if (items.Count == 0)
				return;

			if (MessageBox.Show("Confirm delete of client?", "Delete client",
				MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
			{
				// Only the first selected item is used; the list has MultiSelect off.
				ListViewItem l = items[0];
				Delete d = new Delete();
				int clientid = (int)l.Tag;
				d.DeleteClients(new int[] {clientid});
				// The details are cleared after the reload because the deleted client's rows would
				// otherwise remain on show.
				LoadData();

				servicedetail.Clear();
				groupdetail.Clear();
			}
		}

		internal void SetClientList(string query, int filter)
		{
			clients.Query = query;

			// The filter is a one-element array built from the single filter value.
			clients.Filter = new int[] {filter};
			clients.Rows.Clear();

			LoadData();

			servicedetail.Clear();
			groupdetail.Clear();
		}

		/// <summary>
		/// Linear scan by the ClientID in Tag; returns false and selects nothing if no item
		/// matches.
		/// </summary>
		internal bool LocateClient(int clientid)
		{
			foreach (ListViewItem l in listView1.Items)
			{
				if ((int)l.Tag == clientid)
				{
					l.Selected = true;
					l.EnsureVisible();
					return true;
				}
			}

			return false;
		}

		internal void StoreColumnProperties()
		{
			Properties.Settings.StoreColumnProperties(listView1);
		}

		internal void NewClient()
		{
			ClientEditorForm cef = new ClientEditorForm();
			// Passes -1 as the client id; after OK the dialog's ClientID is used to select the new
			// row.
			cef.LoadClient(-1);

			if (cef.ShowDialog(this) == DialogResult.OK)
			{
				LoadData();
				LocateClient(cef.ClientID);
			}

			cef.Dispose();
		}

		internal void PerformSelect()
		{
			// Runs the selection handler directly, with a null sender, so the details can be
			// refreshed without a selection change.
			ListView1SelectedIndexChanged(null, EventArgs.Empty);
		}

		private void MainPanelControlLoad(object sender, System.EventArgs e)
		{
			Properties.Settings.SetColumnProperties(listView1);
		}

		private void ListView1SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListView.SelectedListViewItemCollection items = listView1.SelectedItems;

			if (items.Count > 0)
			{
				Cursor = Cursors.WaitCursor;
				pDeleteClient.Enabled = true;

				// Returns before loading if a load is already in progress; the delete button has
				// already been enabled above.
				if (caching)
					return;

				caching = true;

				ListViewItem l = items[0];
				int id = (int)l.Tag;

				css.Rows.Clear();
				// Filters services by client id and groups by client, then loads just these two
				// tables.
				css.FilterMode = MiniClientServices.FilterField.ClientID;
				css.Filter = new int[] {id};

				cgs.Rows.Clear();
				cgs.ClientFilter = id;

				data.Load(new DataTable[] {css, cgs});

				servicedetail.Clear();
				groupdetail.Clear();

				foreach(MiniClientServices.ClientService cs in css.Rows)
				{
					Control lbl = servicedetail.AddLabel();
					lbl.Text = cs.ServiceName;
					lbl.Tag = cs.ClientServiceID;

					// Services whose status is not Active are shown struck through.
					if (cs.Status != ClientServiceStatus.Active)
						lbl.Font = new Font(lbl.Font, lbl.Font.Style | FontStyle.Strikeout);
				}

				servicedetail.UpdateLayout();

				foreach (ClientGroups.ClientGroup cg in cgs.Rows)
				{
					Control lbl = groupdetail.AddLabel();
					lbl.Text = cg.GroupName;
					lbl.Tag = cg.RelationID;
				}

				groupdetail.UpdateLayout();

				caching = false;
				Cursor = Cursors.Default;
			}
			else
				pDeleteClient.Enabled = false;

			// Repaints the minus sign so it turns gray or black to match Enabled.
			pDeleteClient.Invalidate();
		}

		private void ListView1MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				ContextMenuStrip m = new ContextMenuStrip();
				m.ShowImageMargin = false;

				ToolStripMenuItem dv = new ToolStripMenuItem();
				dv.Text = "Details";
				dv.Click += delegate(object s, EventArgs ev)
					{listView1.View = View.Details; };

				ToolStripMenuItem lv = new ToolStripMenuItem();
				lv.Text = "List";
				lv.Click += delegate(object s, EventArgs ev)
					{listView1.View = View.List; };

				m.Items.AddRange(new ToolStripItem[] { dv, lv });

				ListViewItem l = listView1.GetItemAt(e.X, e.Y);

				// Delete is offered only when the right-click lands on an item, and it acts on the
				// current selection through DeleteClient.
				if (l != null)
				{
					ToolStripSeparator ss = new ToolStripSeparator();

					ToolStripMenuItem del = new ToolStripMenuItem();
					del.Text = "Delete";
					del.Click += delegate(object obj, EventArgs ev)
						{ DeleteClient(); };

					m.Items.AddRange(new ToolStripItem[] { ss, del });
				}

				m.Show(listView1, new Point(e.X, e.Y));
			}
		}

		private void ListView1KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			ListView.SelectedListViewItemCollection items = listView1.SelectedItems;

			// This early return covers every key, so Return, Delete and the keypad plus key all
			// act only while an item is selected.
			if (items.Count == 0)
				return;

			switch (e.KeyCode)
			{
				case Keys.Return:
					ListViewItem curitem = items[0];

					if (curitem == null)
						break;

					int clientid = (int)curitem.Tag;

					if (EditClient(clientid))
					{
						LoadData();
						LocateClient(clientid);
					}

					break;

				case Keys.Delete:
					DeleteClient();
					break;

				case Keys.Add:
					NewClient();
					break;
			}
		}

		private void ListView1DoubleClick(object sender, System.EventArgs e)
		{
			ListView.SelectedListViewItemCollection items = listView1.SelectedItems;

			if (items.Count == 0)
				return;

			ListViewItem l = items[0];

			if (l == null)
				return;

			int clientid = (int)l.Tag;

			if (EditClient(clientid))
			{
				LoadData();
				LocateClient(clientid);
			}
		}

		private void PNewClientClick(object sender, System.EventArgs e)
		{
			NewClient();
		}

		private void PNewClientMouseEnter(object sender, System.EventArgs e)
		{
			// Draws the hover border straight onto the panel; the Paint handler never draws it, so
			// the Invalidate on MouseLeave removes it.
			Graphics g = pNewClient.CreateGraphics();
			Rectangle r = pNewClient.ClientRectangle;
			r.Inflate(-1, -1);
			g.DrawRectangle(Pens.DarkGray, r);
			g.Dispose();
		}

		private void PNewClientMouseLeave(object sender, System.EventArgs e)
		{
			pNewClient.Invalidate();
		}

		private void PNewClientPaint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			StringFormat s = new StringFormat();
			s.Alignment = StringAlignment.Center;
			s.LineAlignment = StringAlignment.Center;
			e.Graphics.DrawString("+", pNewClient.Font, Brushes.Black, pNewClient.ClientRectangle, s);
			s.Dispose();
		}

        private void PDeleteClientClick(object sender, System.EventArgs e)
        {
			DeleteClient();
        }

        private void PDeleteClientMouseEnter(object sender, EventArgs e)
        {
			Graphics g = pDeleteClient.CreateGraphics();
			Rectangle r = pDeleteClient.ClientRectangle;
			r.Inflate(-1, -1);
			g.DrawRectangle(Pens.DarkGray, r);
			g.Dispose();
        }

        private void PDeleteClientMouseLeave(object sender, EventArgs e)
        {
			pDeleteClient.Invalidate();
        }

        private void PDeleteClientPaint(object sender, PaintEventArgs e)
        {
			StringFormat s = new StringFormat();
			s.Alignment = StringAlignment.Center;
			s.LineAlignment = StringAlignment.Center;
			Brush b = null;

			// The minus sign is drawn light gray while no client is selected and the panel is
			// disabled.
			if (!pDeleteClient.Enabled)
				b = Brushes.LightGray;
			else
				b = Brushes.Black;

			e.Graphics.DrawString("-", pDeleteClient.Font, b, pDeleteClient.ClientRectangle, s);
			s.Dispose();
        }

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pDeleteClient = new System.Windows.Forms.Panel();
			this.pNewClient = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.AllowColumnReorder = true;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.FullRowSelect = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(0, 5);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.ShowGroups = false;
			this.listView1.Size = new System.Drawing.Size(713, 366);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.DoubleClick += new System.EventHandler(this.ListView1DoubleClick);
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.ListView1SelectedIndexChanged);
			this.listView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListView1KeyDown);
			this.listView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListView1MouseDown);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 175;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Address";
			this.columnHeader2.Width = 200;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "City";
			this.columnHeader3.Width = 115;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "State";
			this.columnHeader4.Width = 40;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Zip code";
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.pDeleteClient);
			this.panel1.Controls.Add(this.pNewClient);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(713, 34);
			this.panel1.TabIndex = 1;
			// 
			// pDeleteClient
			// 
			this.pDeleteClient.Enabled = false;
			this.pDeleteClient.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.pDeleteClient.Location = new System.Drawing.Point(144, 9);
			this.pDeleteClient.Name = "pDeleteClient";
			this.pDeleteClient.Size = new System.Drawing.Size(18, 18);
			this.pDeleteClient.TabIndex = 2;
			this.pDeleteClient.MouseLeave += new System.EventHandler(this.PDeleteClientMouseLeave);
			this.pDeleteClient.Click += new System.EventHandler(this.PDeleteClientClick);
			this.pDeleteClient.MouseEnter += new System.EventHandler(this.PDeleteClientMouseEnter);
			this.pDeleteClient.Paint += new System.Windows.Forms.PaintEventHandler(this.PDeleteClientPaint);
			// 
			// pNewClient
			// 
			this.pNewClient.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.pNewClient.Location = new System.Drawing.Point(126, 9);
			this.pNewClient.Name = "pNewClient";
			this.pNewClient.Size = new System.Drawing.Size(18, 18);
			this.pNewClient.TabIndex = 1;
			this.pNewClient.MouseLeave += new System.EventHandler(this.PNewClientMouseLeave);
			this.pNewClient.Click += new System.EventHandler(this.PNewClientClick);
			this.pNewClient.MouseEnter += new System.EventHandler(this.PNewClientMouseEnter);
			this.pNewClient.Paint += new System.Windows.Forms.PaintEventHandler(this.PNewClientPaint);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 21);
			this.label1.TabIndex = 0;
			this.label1.Text = "Clients";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.listView1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 34);
			this.panel2.Name = "panel2";
			this.panel2.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
			this.panel2.Size = new System.Drawing.Size(713, 371);
			this.panel2.TabIndex = 2;
			// 
			// MainPanelControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "MainPanelControl";
			this.Size = new System.Drawing.Size(713, 405);
			this.Load += new System.EventHandler(this.MainPanelControlLoad);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
