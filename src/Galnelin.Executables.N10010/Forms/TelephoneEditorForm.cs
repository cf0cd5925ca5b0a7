/*
 * Edits one telephone entry: a number, a description and a default flag, read and set through the
 * three properties by the caller. OK closes the dialog only when a number was typed. Escape or
 * Cancel close it without OK. The window position is restored from settings on load and stored
 * again on closing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galnelin.Executables.N10010.Forms
{
	internal partial class TelephoneEditorForm : Form
	{
		internal TelephoneEditorForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
		
		internal string Number
		{
			get { return tNumber.Text; }
			set { tNumber.Text = value; }
		}

		internal string Description
		{
			get { return tDescription.Text; }
			set { tDescription.Text = value; }
		}

		internal bool IsDefault
		{
			get { return cDefault.Checked; }
			set { cDefault.Checked = value; }
		}
		
		void BOKClick(object sender, EventArgs e)
		{
			// Only an exactly empty string is rejected, so a number of spaces passes. Because
			// DialogResult is not set on this path, the dialog stays open.
			if (tNumber.Text == string.Empty)
			{
				MessageBox.Show("Telephone number is required.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			DialogResult = DialogResult.OK;
		}
		
		void BCancelClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}
		
		void TelephoneEditorLoad(object sender, EventArgs e)
		{
			Galnelin.Executables.N10010.Properties.Settings.SetFormLocation(this);
		}
		
		void TelephoneEditorFormClosing(object sender, FormClosingEventArgs e)
		{
			Galnelin.Executables.N10010.Properties.Settings.StoreFormLocation(this);
		}
		
		void TelephoneEditorFormKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape) { Close(); }
		}
	}
}
