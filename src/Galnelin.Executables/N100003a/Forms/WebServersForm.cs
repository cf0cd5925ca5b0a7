/*
 * Edits a list of named web servers (a name and a URI per row) and one check flag, both kept in
 * the "webservers" section of the settings. On load, the window position, size and column layout
 * are restored, and LoadData fills the list view from the section's child nodes. Add and Edit go
 * through a modal WebServerForm, and Remove deletes the selected row. Nothing reaches the settings
 * until SaveData runs from Save or Save & Exit, which replaces the section's children with the
 * current rows. Window and column layout are stored on every close.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Galnelin.XML.N470005;

namespace Galnelin.Executables.N100003a.Forms
{
    /// <summary>
    /// Web servers
    /// </summary>
    internal class WebServersForm : Form
    {
        private IContainer components;
        private ToolStripButton toolStripCheck;
        private ToolStripSeparator toolStripSeparator2;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader1;
        private ListView listView1;
        private ToolStripButton toolStripRemove;
        private ToolStripButton toolStripEdit;
        private ToolStripButton toolStripAdd;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem cancelToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripSplitButton toolStripSaveExit;
        private ToolStrip toolStrip1;

        /// <summary>
        /// Standard constructor
        /// </summary>
        internal WebServersForm()
        {
            InitializeComponent();
        }

        #region load/save

        // Method for loading data
        private void LoadData()
        {
            Node node = Resources.Settings.FindKeySection("webservers");
            // With no attributes the check button keeps its designer state, which leaves Checked
            // at its default of false.
            if (node.Attributes.Length > 0)
                toolStripCheck.Checked = Convert.ToBoolean(node.Attributes[0].Value);

            // A missing or empty child list leaves the list view empty, but the check flag read
            // above still applies.
            if (node.Nodes == null || node.Nodes.Length == 0) return;

            ListViewItem listViewItem;
            // Each child node becomes one row: a node with name A and uri B gives an item with
            // Text A and a single sub-item B.
            foreach (Node n in node.Nodes)
            {
                listViewItem = new ListViewItem();
                // Attributes are read by position: name at 0 and uri at 1, matching the order
                // SaveData writes them.
                listViewItem.Text = n.Attributes[0].Value;
                listViewItem.SubItems.Add(n.Attributes[1].Value);
                listView1.Items.Add(listViewItem);
            }
        }

        // Method for storing data
        private void SaveData()
        {
            // Get the node
            Node node = Resources.Settings.FindKeySection("webservers");

            // The check flag must stay the first attribute, because LoadData reads it by position.
            // It is written as "True" or "False" for Convert.ToBoolean to parse.
            if (node.Attributes.Length == 0) node.AddAttribute("check", toolStripCheck.Checked.ToString());
            else node.Attributes[0].Value = toolStripCheck.Checked.ToString();

            // The server list is rebuilt from scratch each save, so entries removed in the list
            // view also disappear from the settings.
            node.RemoveNodes();
            Node server;
            // Rows are written in list view order, so LoadData restores them in the same order.
            foreach (ListViewItem listViewItem in listView1.Items)
            {
                server = new Node("server");
                server.AddAttribute("name", listViewItem.Text);
                server.AddAttribute("uri", listViewItem.SubItems[1].Text);
                node.AddNode(server);
            }
        }

        #endregion load/save

        #region Item managment

        // Method for adding
        private void AddItem()
        {
            WebServerForm form = new WebServerForm();
            // UriName and Uri are read only after OK, so a cancelled dialog adds nothing.
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                ListViewItem listViewItem = new ListViewItem();
                listViewItem.Text = form.UriName;
                listViewItem.SubItems.Add(form.Uri);
                listView1.Items.Add(listViewItem);
            }
            // ShowDialog does not dispose the form, so it is released here whatever the result.
            form.Dispose();
        }

        // Method for editing
        private void EditItem()
        {
            ListView.SelectedListViewItemCollection col = listView1.SelectedItems;
            // MultiSelect is off, so at most one item is selected and col[0] is that item.
            if (col.Count == 0) return;

            // The dialog is pre-filled with the selected row's name and URI, so the user edits the
            // existing values.
            WebServerForm form = new WebServerForm();
            ListViewItem listViewItem = col[0];
            form.UriName = listViewItem.Text;
            form.Uri = listViewItem.SubItems[1].Text;
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                // The index is taken before removal so the edited entry goes back into the same
                // position.
                int index = listView1.Items.IndexOf(listViewItem);
                listViewItem.Remove();
                // A new item is built rather than the old one being updated, so the row ends up
                // with exactly the two columns the form supplies.
                listViewItem = new ListViewItem();
                listViewItem.Text = form.UriName;
                listViewItem.SubItems.Add(form.Uri);
                listView1.Items.Insert(index, listViewItem);
            }
            form.Dispose();
        }

        // Method for removing
        private void RemoveItem()
        {
            ListView.SelectedListViewItemCollection col = listView1.SelectedItems;
            if (col.Count == 0) return;

            // MultiSelect is off, so col[0] is the only selected row. The removal affects only the
            // list view until the next save.
            ListViewItem listViewItem = col[0];
            listViewItem.Remove();
        }

        #endregion Item managment

        #region Ui events

        /// <summary>
        /// Layout is restored before LoadData adds rows, and the column properties apply to the two
        /// designer columns.
        /// </summary>
        private void WebServersFormLoad(object sender, EventArgs e)
        {
            Resources.Settings.SetFormLocation(this);
            Resources.Settings.SetFormSize(this);
            Resources.Settings.SetColumnProperties(listView1);
            LoadData();
        }

        /// <summary>
        /// Runs however the dialog closes (Save &amp; Exit, Cancel or the close box), so layout is
        /// stored even when list changes are discarded.
        /// </summary>
        private void WebServersFormFormClosing(object sender, FormClosingEventArgs e)
        {
            Resources.Settings.StoreFormLocation(this);
            Resources.Settings.StoreFormSize(this);
            Resources.Settings.StoreColumnProperties(listView1);
        }

        private void ToolStripSaveExitButtonClick(object sender, EventArgs e)
        {
            // The split button's main part also raises ButtonClick while its drop-down arrow is
            // pressed, so this return keeps opening the Save/Cancel menu from saving and closing
            // the dialog.
            if (toolStripSaveExit.DropDownButtonPressed) return;
            SaveData();
            // Setting DialogResult closes the modal dialog, and the FormClosing handler then
            // stores the layout.
            DialogResult = DialogResult.OK;
        }

        private void SaveToolStripMenuItemClick(object sender, EventArgs e)
        {
            // Saves without closing, so editing can continue.
            SaveData();
        }

        private void CancelToolStripMenuItemClick(object sender, EventArgs e)
        {
            // Changes made since the last Save are not written, but window and column layout are
            // still stored on closing.
            DialogResult = DialogResult.Cancel;
        }

        private void ToolStripAddClick(object sender, EventArgs e)
        {
            AddItem();
        }

        private void ToolStripEditClick(object sender, EventArgs e)
        {
            EditItem();
        }

        private void ToolStripRemoveClick(object sender, EventArgs e)
        {
            RemoveItem();
        }

        /// <summary>
        /// Edit and Remove start disabled in the designer and follow the selection from here. Their
        /// handlers still check for an empty selection on their own.
        /// </summary>
        private void ListView1SelectedIndexChanged(object sender, EventArgs e)
        {
            toolStripEdit.Enabled = listView1.SelectedItems.Count != 0;
            toolStripRemove.Enabled = listView1.SelectedItems.Count != 0;
        }

        private void ToolStripCheckClick(object sender, EventArgs e)
        {
            // CheckOnClick is not set, so the toggle is done here.
            toolStripCheck.Checked = !toolStripCheck.Checked;
        }

        /// <summary>
        /// A double-click with nothing selected returns early inside EditItem.
        /// </summary>
        private void ListView1DoubleClick(object sender, EventArgs e)
        {
            EditItem();
        }

        #endregion Ui events

        #region Designer

        /// <summary>
        /// components is released only when disposing is true, that is, through an explicit Dispose
        /// call and not through finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar: a Save &amp; Exit split button whose drop-down holds Save and
        /// Cancel, then Add, Edit, Remove and Check. Below it is a details-view list with Server
        /// and Uri columns filling the rest of the window. MultiSelect is false, which the col[0]
        /// use in EditItem and RemoveItem depends on. CenterParent start position and no taskbar
        /// entry suit a modal dialog shown over an owner.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new ToolStrip();
            this.toolStripSaveExit = new ToolStripSplitButton();
            this.saveToolStripMenuItem = new ToolStripMenuItem();
            this.cancelToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripAdd = new ToolStripButton();
            this.toolStripEdit = new ToolStripButton();
            this.toolStripRemove = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripCheck = new ToolStripButton();
            this.listView1 = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripSaveExit,
                this.toolStripSeparator1,
                this.toolStripAdd,
                this.toolStripEdit,
                this.toolStripRemove,
                this.toolStripSeparator2,
                this.toolStripCheck});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(292, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripSaveExit
            // 
            this.toolStripSaveExit.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripSaveExit.DropDownItems.AddRange(new ToolStripItem[] {
                this.saveToolStripMenuItem,
                this.cancelToolStripMenuItem});
            this.toolStripSaveExit.ImageTransparentColor = Color.Magenta;
            this.toolStripSaveExit.Name = "toolStripSaveExit";
            this.toolStripSaveExit.Size = new Size(78, 22);
            this.toolStripSaveExit.Text = "Save && Exit";
            this.toolStripSaveExit.ButtonClick += new EventHandler(this.ToolStripSaveExitButtonClick);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new Size(117, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new EventHandler(this.SaveToolStripMenuItemClick);
            // 
            // cancelToolStripMenuItem
            // 
            this.cancelToolStripMenuItem.Name = "cancelToolStripMenuItem";
            this.cancelToolStripMenuItem.Size = new Size(117, 22);
            this.cancelToolStripMenuItem.Text = "Cancel";
            this.cancelToolStripMenuItem.Click += new EventHandler(this.CancelToolStripMenuItemClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);
            // 
            // toolStripAdd
            // 
            this.toolStripAdd.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripAdd.ImageTransparentColor = Color.Magenta;
            this.toolStripAdd.Name = "toolStripAdd";
            this.toolStripAdd.Size = new Size(30, 22);
            this.toolStripAdd.Text = "Add";
            this.toolStripAdd.Click += new EventHandler(this.ToolStripAddClick);
            // 
            // toolStripEdit
            // 
            this.toolStripEdit.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripEdit.Enabled = false;
            this.toolStripEdit.ImageTransparentColor = Color.Magenta;
            this.toolStripEdit.Name = "toolStripEdit";
            this.toolStripEdit.Size = new Size(29, 22);
            this.toolStripEdit.Text = "Edit";
            this.toolStripEdit.Click += new EventHandler(this.ToolStripEditClick);
            // 
            // toolStripRemove
            // 
            this.toolStripRemove.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripRemove.Enabled = false;
            this.toolStripRemove.ImageTransparentColor = Color.Magenta;
            this.toolStripRemove.Name = "toolStripRemove";
            this.toolStripRemove.Size = new Size(50, 22);
            this.toolStripRemove.Text = "Remove";
            this.toolStripRemove.Click += new EventHandler(this.ToolStripRemoveClick);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 25);
            // 
            // toolStripCheck
            // 
            this.toolStripCheck.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripCheck.ImageTransparentColor = Color.Magenta;
            this.toolStripCheck.Name = "toolStripCheck";
            this.toolStripCheck.Size = new Size(40, 22);
            this.toolStripCheck.Text = "Check";
            this.toolStripCheck.Click += new EventHandler(this.ToolStripCheckClick);
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader1,
                this.columnHeader2});
            this.listView1.Dock = DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new Point(0, 25);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.ShowGroups = false;
            this.listView1.Size = new Size(292, 261);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = View.Details;
            this.listView1.DoubleClick += new EventHandler(this.ListView1DoubleClick);
            this.listView1.SelectedIndexChanged += new EventHandler(this.ListView1SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Server";
            this.columnHeader1.Width = 119;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Uri";
            this.columnHeader2.Width = 148;
            // 
            // WebServersForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(292, 286);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.toolStrip1);
            this.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WebServersForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Web servers";
            this.FormClosing += new FormClosingEventHandler(this.WebServersFormFormClosing);
            this.Load += new EventHandler(this.WebServersFormLoad);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer
    }
}
