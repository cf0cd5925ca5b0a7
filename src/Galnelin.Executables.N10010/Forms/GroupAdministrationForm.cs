using System.Collections;
using System.Windows.Forms;

namespace Galnelin.Executables.N10010.Forms
{
    /// <summary>
    /// Group administration form
    /// </summary>
    class GroupAdministrationForm : AbstractAdministrationForm
    {
        // tool strip item menu
        private ToolStripMenuItem toolStripRemove;
        private ToolStripMenuItem toolStripEdit;
        private ToolStripSplitButton toolStripNew;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Create a new instance of GroupAdministrationForm object
        /// </summary>
        internal GroupAdministrationForm()
        {
            InitializeComponent();

            // Title label
            titlelabel.Text = "Groups";

            // Initialize toolstripnew object
            toolStripNew = new ToolStripSplitButton();
            toolStripNew.Size = new System.Drawing.Size(41, 22);
            toolStripNew.Text = "New";
            toolStripNew.Click += new System.EventHandler(this.toolStripNewClicked);

            // Initialize toolStripEdit
            toolStripEdit = new ToolStripMenuItem();
            toolStripEdit.Size = new System.Drawing.Size(152, 22);
            toolStripEdit.Text = "Edit";
            toolStripEdit.Click += new System.EventHandler(this.toolStripEditClicked);

            // Initialize toolStripRemove
            toolStripRemove = new ToolStripMenuItem();
            toolStripRemove.Size = new System.Drawing.Size(152, 22);
            toolStripRemove.Text = "Remove";
            toolStripRemove.Click += new System.EventHandler(this.toolStripRemoveClicked);

            // Display toolStripNew in text mode
            toolStripNew.DisplayStyle = ToolStripItemDisplayStyle.Text;

            // Construct context menu
            this.toolStripNew.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]{
                this.toolStripEdit,
                this.toolStripRemove
            });

            // Add objects
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripNew });

            // Register Events
            comboBox1.SelectedIndexChanged += new System.EventHandler(this.GroupsSelectedIndexChanged);
            // The right list supplies clients to add and the left list shows the selected group's
            // members. These handlers add on the right and remove on the left.
            rightlistview.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ClientListKeyDown);
            leftlistview.DragDrop += new System.Windows.Forms.DragEventHandler(this.RelationshipsDragDrop);
            leftlistview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RelationshipMouseDown);
            leftlistview.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.RelationshipListItemDrag);
            leftlistview.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RelationshipListKeyDown);
            trashcan.DragDrop += new System.Windows.Forms.DragEventHandler(this.TrashDragDrop);

            LoadData();

            if (!DesignMode)
            {
                running = true;
            }
        }

        /// <summary>
        /// The dirty state comes from the policy object's pending changes, not from the changes
        /// field that the handlers below set.
        /// </summary>
        protected override bool IsDirty
        {
            get
            {
                return basepolicy.HasChanges;
            }
        }

        /// <summary>
        /// This is null when nothing is selected. BuildClientList and the handlers that act on
        /// the selected group check for null before using it.
        /// </summary>
        private Database.IViewItem CurrentGroup
        {
            get
            {
                return (Database.IViewItem)this.comboBox1.SelectedItem;
            }
        }

        /// <summary>
        /// basepolicy is assigned from Policy.Groups.Create in LoadData, so this cast holds after
        /// construction.
        /// </summary>
        private Policy.Groups Groups
        {
            get
            {
                return (Policy.Groups)this.basepolicy;
            }
        }

        /// <summary>
        /// Load data
        /// </summary>
        private void LoadData()
        {
            // Groups casts basepolicy, so the policy must be assigned before BuildGroupList reads
            // it.
            this.basepolicy = Policy.Groups.Create();
            this.BuildGroupList();
            this.LoadClients();
        }

        /// <summary>
        /// Add a client relationship
        /// </summary>
        /// <param name="clientid">Client relation to add</param>
        /// <returns>
        /// True if the add succeeded
        /// False if the relation already exists
        /// </returns>
        private bool AddClientRelationship(int clientid)
        {
            // Get the selected group id
            Database.IViewItem gv = this.CurrentGroup;

            // Check if the relationship is already set
            if (this.Groups.HasRelation(clientid, gv.ItemID))
            {
                // Returning false lets callers report the duplicate. Nothing is added and changes
                // keeps its value.
                return false;
            }

            Policy.Client.FindClient(clientid);

            // Add the relationship
            this.Groups.AddRelationship(gv.ItemID, clientid);

            // Flag changed
            changes = true;

            // Return positive
            return true;
        }

        /// <summary>
        /// Remove a client realtionship 
        /// </summary>
        /// <param name="clientid">Client to remove</param>
        private void RemoveRelationship(int clientid)
        {
            // This removes only from the currently selected group.
            this.Groups.RemoveRelationship(this.CurrentGroup.ItemID, clientid);
            changes = true;
        }

        private void BuildGroupList()
        {
            this.comboBox1.Items.Clear();
            this.comboBox1.Items.AddRange(this.Groups.GetGroups(true));
            // Dropping onto the relationship list is only allowed when at least one group exists,
            // since every add targets the selected group.
            leftlistview.AllowDrop = this.comboBox1.Items.Count > 0;
        }

        private void BuildClientList()
        {
            this.leftlistview.Items.Clear();
            if (this.CurrentGroup == null)
            {
                leftlabel.Text = "Relationships";
                return;
            }

            Cursor = Cursors.WaitCursor;

            // Get the clients in the selected group
            ArrayList clientrows = new ArrayList();
            foreach (Database.Edit.Group.RelationshipList.Relationship rels in this.Groups.GetRelations(this.CurrentGroup.ItemID))
            {
                // Relations whose client id does not resolve are left out of the list rather than
                // shown.
                Database.Readonly.Clients.MiniClientList.Client client = Policy.Client.FindClient(rels.ClientID);
                if (client != null)
                {
                    clientrows.Add(client);
                }
            }

            // Add listviewitems
            if (clientrows.Count > 0)
            {
                // ArrayList.Sort uses the client type's own comparison, so the display order is
                // defined there.
                clientrows.Sort();
                leftlistview.BeginUpdate();
                foreach (Database.IViewItem client in clientrows)
                {
                    // Add a listviewitem
                    ListViewItem listitem = new ListViewItem();
                    // Tag holds the client id as an int. The key handlers and the drag handler
                    // cast it back.
                    listitem.Tag = client.ItemID;
                    listitem.Text = client.DisplayValue;
                    this.leftlistview.Items.Add(listitem);
                }
                leftlistview.EndUpdate();
            }
            leftlabel.Text = string.Format("Clients in group {0}", ((Database.Edit.Group.GroupList.Group)this.CurrentGroup).Name);

            Cursor = Cursors.Default;
        }

        #region GUI Events

        // GUI Events
        private void toolStripNewClicked(object sender, System.EventArgs e)
        {
            // The Click event also fires when the drop-down arrow is pressed, and returning here
            // keeps opening the Edit/Remove menu from also creating a new group.
            if (toolStripNew.DropDownButtonPressed) return;

            // Create a new group form
            GroupForm form = new GroupForm();
            // With newgroup true, GroupForm ignores the id and calls NewGroup, so -1 is never
            // looked up.
            form.LoadGroup(-1, this.Groups, true);
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                // Fetch the group
                Database.Edit.Group.GroupList.Group group = form.Group;
                // The group is added to the policy only after OK.
                this.Groups.AddGroup(group);

                // Reload
                BuildGroupList();
                // Reselecting the group after the rebuild raises GroupsSelectedIndexChanged when
                // it is found in the new list, so the client list follows the new group.
                this.comboBox1.SelectedItem = group;

                // Flag changed
                changes = true;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // on both OK and cancel.
            form.Dispose();
        }

        private void toolStripEditClicked(object sender, System.EventArgs e)
        {
            if (this.CurrentGroup == null) return;

            // Create a new group form
            GroupForm form = new GroupForm();
            // GroupForm writes the new name directly onto the group object returned by GetGroup.
            // This handler only rebuilds the list and reselects it.
            form.LoadGroup(this.CurrentGroup.ItemID, this.Groups, false);
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                // Fetch the group
                Database.Edit.Group.GroupList.Group group = form.Group;

                // Reload
                BuildGroupList();
                this.comboBox1.SelectedItem = group;

                // Flag changed
                changes = true;
            }
            form.Dispose();
        }

        private void toolStripRemoveClicked(object sender, System.EventArgs e)
        {
            if (this.CurrentGroup == null) return;

            // Remove the selected group
            this.Groups.RemoveGroup(this.CurrentGroup.ItemID);
            BuildGroupList();
            BuildClientList();
        }
        private void GroupsSelectedIndexChanged(object sender, System.EventArgs e)
        {
            BuildClientList();
        }

        private void ClientListKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // No selection
            if (this.CurrentGroup == null) return;

            // If space, insert, + or =
            if (e.KeyData == Keys.Space | e.KeyData == Keys.Insert | e.KeyData == Keys.Add | e.KeyData == Keys.Oemplus)
            {
                // Get the selected items
                ListView.SelectedListViewItemCollection selectedclients = this.rightlistview.SelectedItems;
                if (selectedclients.Count <= 0)
                {
                    return;
                }

                // List of highlighted clients
                System.Collections.Generic.List<int> highlight = new System.Collections.Generic.List<int>();

                // Attach each selected item
                foreach (ListViewItem item in selectedclients)
                {
                    // False means the client is already in the group. Those clients are collected
                    // and highlighted after the rebuild, because BuildClientList recreates every
                    // item.
                    if (!this.AddClientRelationship((int)item.Tag))
                    {
                        // Get the client
                        Database.Readonly.Clients.MiniClientList.Client client = Policy.Client.FindClient((int)item.Tag);
                        MessageBox.Show(string.Format("Client {0} already is in group {1}", client.FullName, this.CurrentGroup.DisplayValue), "Add relationship", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        highlight.Add(client.ClientID);
                    }
                }

                // Rebuild the left-panel
                this.BuildClientList();

                // Highlight the client
                HighlightClients(this.leftlistview, highlight.ToArray());
            }
        }

        private void RelationshipMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.leftlistview.SelectedItems.Count == 0)
            {
                return;
            }
        }

        private void RelationshipListItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            // A drag starts only while leftlvi_mdown is set. TrashDragDrop clears it after a drop
            // on the trash target.
            if (!leftlvi_mdown)
            {
                return;
            }

            // If we have right button down then exit
            if (e.Button == MouseButtons.Right) return;

            // No selection
            if (this.comboBox1.Items.Count == 0) return;

            // Get the selected items
            ListView.SelectedListViewItemCollection selectedclients = this.leftlistview.SelectedItems;
            if (selectedclients.Count <= 0)
            {
                return;
            }

            // Store the data for the list view
            ArrayList dragdrop = new ArrayList();
            foreach (ListViewItem item in selectedclients)
            {
                // Get the client from the id
                Database.IViewItem client = Policy.Client.FindClient((int)item.Tag);
                // Clients whose id no longer resolves are left out of the drag payload.
                if (client != null)
                {
                    dragdrop.Add(client);
                }
            }

            // Do the drag/drop operation
            this.leftlistview.DoDragDrop(((Database.IViewItem[])dragdrop.ToArray(typeof(Database.IViewItem))), DragDropEffects.Move);
        }

        private void RelationshipsDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Check the selection and the type
            if (this.CurrentGroup != null && e.Data.GetDataPresent(typeof(Database.IViewItem[])))
            {
                // Only IViewItem[] payloads are handled, which is the type
                // RelationshipListItemDrag puts on the drag. Any other data is ignored.
                Database.IViewItem[] items = (Database.IViewItem[])e.Data.GetData(typeof(Database.IViewItem[]));

                // List of highlighted clients
                System.Collections.Generic.List<int> highlight = new System.Collections.Generic.List<int>();

                // Add relationship for all drop objects
                foreach (Database.IViewItem item in items)
                {
                    // The return value is ignored, so clients already in the group are skipped
                    // without a message but are still highlighted.
                    this.AddClientRelationship(item.ItemID);
                    highlight.Add(item.ItemID);
                }

                // Rebuild the left-panel
                BuildClientList();

                // Highlight the entries 
                HighlightClients(leftlistview, highlight.ToArray());
            }
            // The flag is reset whether or not the payload type matched.
            rightlvi_mdown = false;
        }

        private void TrashDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Check the type
            if (e.Data.GetDataPresent(typeof(Database.IViewItem[])))
            {
                Database.IViewItem[] items = (Database.IViewItem[])e.Data.GetData(typeof(Database.IViewItem[]));

                // Remove all relationships
                foreach (Database.IViewItem item in items)
                {
                    this.RemoveRelationship(item.ItemID);
                }

                // Rebuild the left-panel
                BuildClientList();
            }
            // The flag is reset even when the dropped data was not an IViewItem[], so every drop
            // ends the drag state.
            leftlvi_mdown = false;
        }

        private void RelationshipListKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // If delete, minus or -
            if (e.KeyData == Keys.Delete | e.KeyData == Keys.Subtract | e.KeyData == Keys.OemMinus)
            {
                // Get the selected items
                ListView.SelectedListViewItemCollection selectedclients = this.leftlistview.SelectedItems;
                if (selectedclients.Count <= 0)
                {
                    return;
                }

                // Detach each selected item
                foreach (ListViewItem item in selectedclients)
                {
                    RemoveRelationship((int)item.Tag);
                }

                // Rebuild the left-panel
                BuildClientList();
            }
        }
        
        private void GroupAdministrationFormLoad(object sender, System.EventArgs e)
        {
            // Set form size
            Properties.Settings.SetFormSize(this);

            // Set form location
            Properties.Settings.SetFormLocation(this);

            // Load headers
            Properties.Settings.SetColumnProperties(this.leftlistview);
            Properties.Settings.SetColumnProperties(this.rightlistview);
        }

        /// <summary>
        /// The group object is closed before the window and column settings are stored.
        /// </summary>
        private void GroupAdministrationFormFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Close the group object 
            this.Groups.Close();

            // Store size of the form
            Properties.Settings.StoreFormSize(this);

            // Store location of from
            Properties.Settings.StoreFormLocation(this);

            // Store listview header position
            Properties.Settings.StoreColumnProperties(this.leftlistview);
            Properties.Settings.StoreColumnProperties(this.rightlistview);
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // leftlabel
            // 
            this.leftlabel.Text = "Relationships";
            // 
            // comboBox1
            // 
            this.comboBox1.Size = new System.Drawing.Size(180, 22);
            // 
            // titlelabel
            // 
            this.titlelabel.Text = "Groups";
            // 
            // GroupAdministrationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(790, 562);
            this.Name = "GroupAdministrationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Group Administration";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GroupAdministrationFormFormClosing);
            this.Load += new System.EventHandler(this.GroupAdministrationFormLoad);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
