/*
 * Small modal dialog that names one group held in a shared groups policy object. A caller creates
 * it, calls LoadGroup to bind it either to a fresh group from NewGroup or to an existing one found
 * by id, shows it, and on an OK result reads Group. The typed name is copied onto the group only
 * when OK is pressed and validation passes, so Cancel and Escape leave the group's name unchanged.
 */
using System;
using System.Windows.Forms;
using Galnelin.Executables.N10010.Database.Edit.Group;

namespace Galnelin.Executables.N10010.Forms
{
	/// <summary>
	/// Group maintenance form
	/// </summary>
	class GroupForm : Form
	{
		#region Objects
		// objects
		private Policy.Groups groups;
		/// <summary>
		/// Set by LoadGroup and null until it is called, so BSaveClick depends on LoadGroup having
		/// run first.
		/// </summary>
		private GroupList.Group group;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private TextBox textBox1;
		private Label label1;
		private Button bSave;
		private Button bCancel;
		#endregion
		#region Constructor

		/// <summary>
		/// Create a new GroupForm object
		/// </summary>
		internal GroupForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion

        private bool ValidateData()
        {
            // Only an exactly empty string fails this check; a name made only of spaces passes.
            if (this.textBox1.Text == string.Empty)
            {
                MessageBox.Show("Name is required", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.textBox1.Focus();
                return false;
            }
            return true;
        }

        #region Internal Methods

        /// <summary>
		/// Get the group object
		/// </summary>
		internal GroupList.Group Group
		{
			get{ return group; }
		}

		/// <summary>
		/// Load the group designated by the groupid
		/// </summary>
		/// <param name="groupid">Group id to load</param>
		internal void LoadGroup( int groupid, Policy.Groups groups, bool newgroup )
		{
			this.groups = groups;

			// New group
			if( newgroup )
			{
				group = groups.NewGroup();
				// Returning here leaves the text box empty, so the user must type a name before OK
				// can succeed.
				return;
			}

			// Find the group
			group = groups.GetGroup( groupid );
			textBox1.Text = group.Name;
		}
		#endregion

		#region GUI Events
		private void BSaveClick(object sender, System.EventArgs e)
		{
			if (ValidateData())
			{
				group.Name = this.textBox1.Text;
                // Setting DialogResult ends the modal ShowDialog call; when validation fails it
                // stays unset and the dialog remains open.
                this.DialogResult = DialogResult.OK;
			}
		}

		private void BCancelClick(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void GroupFormLoad(object sender, EventArgs e)
		{
			// Set form location
			Properties.Settings.SetFormLocation( this );
		}

		private void GroupFormFormClosing(object sender, FormClosingEventArgs e)
		{
			// Store form location
			Properties.Settings.StoreFormLocation( this );
		}
		#endregion

        private void GroupFormKeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Escape reaches this handler from any control; closing a modal
            // dialog this way gives a Cancel result.
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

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
            this.bCancel = new System.Windows.Forms.Button();
            this.bSave = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // bCancel
            // 
            this.bCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(146, 52);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(72, 23);
            this.bCancel.TabIndex = 2;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.BCancelClick);
            // 
            // bSave
            // 
            this.bSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.bSave.Location = new System.Drawing.Point(74, 52);
            this.bSave.Name = "bSave";
            this.bSave.Size = new System.Drawing.Size(72, 23);
            this.bSave.TabIndex = 1;
            this.bSave.Text = "OK";
            this.bSave.UseVisualStyleBackColor = true;
            this.bSave.Click += new System.EventHandler(this.BSaveClick);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(18, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 21);
            this.label1.TabIndex = 20;
            this.label1.Text = "Name";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(90, 18);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(189, 20);
            this.textBox1.TabIndex = 0;
            // 
            // GroupForm
            // 
            this.AcceptButton = this.bSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(292, 86);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bSave);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GroupForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Group Editor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GroupFormFormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GroupFormKeyDown);
            this.Load += new System.EventHandler(this.GroupFormLoad);
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion
	}
}
