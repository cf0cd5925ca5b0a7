using System;
using System.Collections;
using System.Windows.Forms;

namespace Galnelin.Executables.N10010.Forms
{
	/// <summary>
	/// Base of the administration windows: the item chosen in the combo box has its members in the
	/// left list, taken from every client in the right list by keys or by dragging, and dragged
	/// from the left list to the trash can to leave. The subclass sets basepolicy and handles the
	/// keys and drops; the tool strip saves the policy and closes.
	/// </summary>
	internal abstract class AbstractAdministrationForm : Form
	{
		protected Label titlelabel;
		protected ToolStrip toolStrip1;
		protected ComboBox comboBox1;
		protected Label leftlabel;
		protected ListView leftlistview;
		protected ListView rightlistview;
		protected Label trashcan;
		private Label rightlabel;
		private ColumnHeader leftcolumn;
		private ColumnHeader rightcolumn;
		private ToolStripButton toolStripClose;
		private ToolStripButton toolStripSave;

		/// <summary>
		/// Set by the subclass: running once it is built, changes when it changed something.
		/// </summary>
		protected bool running;
		protected bool changes;

		/// <summary>
		/// leftlvi_mdown is set by a mouse press on the left list, and a drag from it starts only
		/// while it is set. The subclass clears the flags after its drops.
		/// </summary>
		protected bool leftlvi_mdown;
		protected bool rightlvi_mdown;

		protected Policy.BasePolicy basepolicy;

		protected AbstractAdministrationForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// True when closing is to ask whether to save.
		/// </summary>
		protected abstract bool IsDirty { get; }

		/// <summary>
		/// Lists every client in the right list, sorted by name; Tag holds the client id as an int.
		/// </summary>
		protected void LoadClients()
		{
			rightlistview.BeginUpdate();
			foreach (Database.Readonly.Clients.MiniClientList.Client client in Policy.Client.GetClients())
			{
				ListViewItem item = new ListViewItem(client.FullName);
				item.Tag = client.ClientID;
				rightlistview.Items.Add(item);
			}
			rightlistview.EndUpdate();
		}

		/// <summary>
		/// Selects the list's items of these client ids.
		/// </summary>
		protected void HighlightClients(ListView listview, int[] clientids)
		{
			foreach (ListViewItem item in listview.Items)
			{
				if (Array.IndexOf(clientids, (int)item.Tag) >= 0)
				{
					item.Selected = true;
					item.EnsureVisible();
				}
			}
		}

		#region GUI Events

		private void ToolStripCloseClick(object sender, EventArgs e)
		{
			Close();
		}

		private void ToolStripSaveClick(object sender, EventArgs e)
		{
			basepolicy.Save();
		}

		private void LeftListMouseDown(object sender, MouseEventArgs e)
		{
			leftlvi_mdown = true;
		}

		/// <summary>
		/// The clients go as IViewItem[], the type the drop handlers take, and are copied: only the
		/// left list takes copies, and only the trash can takes what the left list moves.
		/// </summary>
		private void RightListItemDrag(object sender, ItemDragEventArgs e)
		{
			ArrayList dragdrop = new ArrayList();
			foreach (ListViewItem item in rightlistview.SelectedItems)
			{
				dragdrop.Add(Policy.Client.FindClient((int)item.Tag));
			}
			rightlistview.DoDragDrop((Database.IViewItem[])dragdrop.ToArray(typeof(Database.IViewItem)), DragDropEffects.Copy);
		}

		private void LeftListDragEnter(object sender, DragEventArgs e)
		{
			e.Effect = e.AllowedEffect & DragDropEffects.Copy;
		}

		private void TrashCanDragEnter(object sender, DragEventArgs e)
		{
			e.Effect = e.AllowedEffect & DragDropEffects.Move;
		}

		/// <summary>
		/// Runs before the subclass's own closing handler, which may close the policy.
		/// </summary>
		private void AdministrationFormClosing(object sender, FormClosingEventArgs e)
		{
			if (IsDirty && MessageBox.Show("Save changes?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				basepolicy.Save();
			}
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
			this.toolStripSave = new System.Windows.Forms.ToolStripButton();
			this.titlelabel = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.leftlabel = new System.Windows.Forms.Label();
			this.leftlistview = new System.Windows.Forms.ListView();
			this.leftcolumn = new System.Windows.Forms.ColumnHeader();
			this.trashcan = new System.Windows.Forms.Label();
			this.rightlabel = new System.Windows.Forms.Label();
			this.rightlistview = new System.Windows.Forms.ListView();
			this.rightcolumn = new System.Windows.Forms.ColumnHeader();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripClose,
			this.toolStripSave});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(790, 25);
			this.toolStrip1.TabIndex = 0;
			// 
			// toolStripClose
			// 
			this.toolStripClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripClose.Name = "toolStripClose";
			this.toolStripClose.Size = new System.Drawing.Size(37, 22);
			this.toolStripClose.Text = "Close";
			this.toolStripClose.Click += new System.EventHandler(this.ToolStripCloseClick);
			// 
			// toolStripSave
			// 
			this.toolStripSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripSave.Name = "toolStripSave";
			this.toolStripSave.Size = new System.Drawing.Size(35, 22);
			this.toolStripSave.Text = "Save";
			this.toolStripSave.Click += new System.EventHandler(this.ToolStripSaveClick);
			// 
			// titlelabel
			// 
			this.titlelabel.AutoSize = true;
			this.titlelabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titlelabel.Location = new System.Drawing.Point(12, 33);
			this.titlelabel.Name = "titlelabel";
			this.titlelabel.TabIndex = 1;
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Location = new System.Drawing.Point(12, 62);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(180, 22);
			this.comboBox1.TabIndex = 2;
			// 
			// leftlabel
			// 
			this.leftlabel.Location = new System.Drawing.Point(12, 94);
			this.leftlabel.Name = "leftlabel";
			this.leftlabel.Size = new System.Drawing.Size(370, 16);
			this.leftlabel.TabIndex = 3;
			// 
			// leftlistview
			// 
			this.leftlistview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.leftlistview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.leftcolumn});
			this.leftlistview.FullRowSelect = true;
			this.leftlistview.HideSelection = false;
			this.leftlistview.Location = new System.Drawing.Point(12, 112);
			this.leftlistview.Name = "leftlistview";
			this.leftlistview.Size = new System.Drawing.Size(370, 360);
			this.leftlistview.TabIndex = 4;
			this.leftlistview.UseCompatibleStateImageBehavior = false;
			this.leftlistview.View = System.Windows.Forms.View.Details;
			this.leftlistview.DragEnter += new System.Windows.Forms.DragEventHandler(this.LeftListDragEnter);
			this.leftlistview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LeftListMouseDown);
			// 
			// leftcolumn
			// 
			this.leftcolumn.Text = "Name";
			this.leftcolumn.Width = 340;
			// 
			// trashcan
			// 
			this.trashcan.AllowDrop = true;
			this.trashcan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.trashcan.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.trashcan.Location = new System.Drawing.Point(12, 480);
			this.trashcan.Name = "trashcan";
			this.trashcan.Size = new System.Drawing.Size(370, 70);
			this.trashcan.TabIndex = 5;
			this.trashcan.Text = "Trash can";
			this.trashcan.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.trashcan.DragEnter += new System.Windows.Forms.DragEventHandler(this.TrashCanDragEnter);
			// 
			// rightlabel
			// 
			this.rightlabel.Location = new System.Drawing.Point(396, 94);
			this.rightlabel.Name = "rightlabel";
			this.rightlabel.Size = new System.Drawing.Size(382, 16);
			this.rightlabel.TabIndex = 6;
			this.rightlabel.Text = "Clients";
			// 
			// rightlistview
			// 
			this.rightlistview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.rightlistview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.rightcolumn});
			this.rightlistview.FullRowSelect = true;
			this.rightlistview.HideSelection = false;
			this.rightlistview.Location = new System.Drawing.Point(396, 112);
			this.rightlistview.Name = "rightlistview";
			this.rightlistview.Size = new System.Drawing.Size(382, 438);
			this.rightlistview.TabIndex = 7;
			this.rightlistview.UseCompatibleStateImageBehavior = false;
			this.rightlistview.View = System.Windows.Forms.View.Details;
			this.rightlistview.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.RightListItemDrag);
			// 
			// rightcolumn
			// 
			this.rightcolumn.Text = "Name";
			this.rightcolumn.Width = 340;
			// 
			// AbstractAdministrationForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(790, 562);
			this.Controls.Add(this.rightlistview);
			this.Controls.Add(this.rightlabel);
			this.Controls.Add(this.trashcan);
			this.Controls.Add(this.leftlistview);
			this.Controls.Add(this.leftlabel);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.titlelabel);
			this.Controls.Add(this.toolStrip1);
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "AbstractAdministrationForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AdministrationFormClosing);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
