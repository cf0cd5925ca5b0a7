namespace Galnelin.Executables.N10010.Forms
{
	partial class TelephoneEditorForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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
			this.bOK = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.tNumber = new System.Windows.Forms.TextBox();
			this.cDefault = new System.Windows.Forms.CheckBox();
			this.tDescription = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// bCancel
			// 
			this.bCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bCancel.Location = new System.Drawing.Point(164, 108);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(72, 23);
			this.bCancel.TabIndex = 4;
			this.bCancel.Text = "Cancel";
			this.bCancel.UseVisualStyleBackColor = true;
			this.bCancel.Click += new System.EventHandler(this.BCancelClick);
			// 
			// bOK
			// 
			this.bOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.bOK.Location = new System.Drawing.Point(92, 108);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(72, 23);
			this.bOK.TabIndex = 3;
			this.bOK.Text = "OK";
			this.bOK.UseVisualStyleBackColor = true;
			this.bOK.Click += new System.EventHandler(this.BOKClick);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(18, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(99, 21);
			this.label1.TabIndex = 11;
			this.label1.Text = "Telephone number";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tNumber
			// 
			this.tNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.tNumber.Location = new System.Drawing.Point(117, 18);
			this.tNumber.Name = "tNumber";
			this.tNumber.Size = new System.Drawing.Size(199, 20);
			this.tNumber.TabIndex = 0;
			// 
			// cDefault
			// 
			this.cDefault.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cDefault.Location = new System.Drawing.Point(18, 72);
			this.cDefault.Name = "cDefault";
			this.cDefault.Size = new System.Drawing.Size(117, 24);
			this.cDefault.TabIndex = 2;
			this.cDefault.Text = "Set default";
			this.cDefault.UseVisualStyleBackColor = true;
			// 
			// tDescription
			// 
			this.tDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.tDescription.Location = new System.Drawing.Point(117, 45);
			this.tDescription.Name = "tDescription";
			this.tDescription.Size = new System.Drawing.Size(198, 20);
			this.tDescription.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(18, 45);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(81, 21);
			this.label2.TabIndex = 16;
			this.label2.Text = "Description";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TelephoneEditorForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(329, 141);
			this.Controls.Add(this.tDescription);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cDefault);
			this.Controls.Add(this.tNumber);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.bCancel);
			this.Controls.Add(this.bOK);
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TelephoneEditorForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Telephone Editor";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TelephoneEditorFormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TelephoneEditorFormKeyDown);
			this.Load += new System.EventHandler(this.TelephoneEditorLoad);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tDescription;
		private System.Windows.Forms.TextBox tNumber;
		private System.Windows.Forms.CheckBox cDefault;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.Button bCancel;

		#endregion
	}
}
