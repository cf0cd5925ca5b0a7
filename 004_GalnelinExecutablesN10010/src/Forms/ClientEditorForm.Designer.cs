namespace Galnelin.Executables.N10010.Forms
{
	partial class ClientEditorForm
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
			this.tName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tAddress = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.tCity = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.tState = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.tPostalCode = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// bCancel
			// 
			this.bCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bCancel.Location = new System.Drawing.Point(164, 162);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(72, 23);
			this.bCancel.TabIndex = 6;
			this.bCancel.Text = "Cancel";
			this.bCancel.UseVisualStyleBackColor = true;
			// 
			// bOK
			// 
			this.bOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.bOK.Location = new System.Drawing.Point(92, 162);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(72, 23);
			this.bOK.TabIndex = 5;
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
			this.label1.Text = "Name";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tName
			// 
			this.tName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.tName.Location = new System.Drawing.Point(117, 18);
			this.tName.Name = "tName";
			this.tName.Size = new System.Drawing.Size(199, 20);
			this.tName.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(18, 45);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(99, 21);
			this.label2.TabIndex = 12;
			this.label2.Text = "Address";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tAddress
			// 
			this.tAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.tAddress.Location = new System.Drawing.Point(117, 45);
			this.tAddress.Name = "tAddress";
			this.tAddress.Size = new System.Drawing.Size(199, 20);
			this.tAddress.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(18, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(99, 21);
			this.label3.TabIndex = 13;
			this.label3.Text = "City";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tCity
			// 
			this.tCity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.tCity.Location = new System.Drawing.Point(117, 72);
			this.tCity.Name = "tCity";
			this.tCity.Size = new System.Drawing.Size(199, 20);
			this.tCity.TabIndex = 2;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(18, 99);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(99, 21);
			this.label4.TabIndex = 14;
			this.label4.Text = "State";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tState
			// 
			this.tState.Location = new System.Drawing.Point(117, 99);
			this.tState.Name = "tState";
			this.tState.Size = new System.Drawing.Size(60, 20);
			this.tState.TabIndex = 3;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(18, 126);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(99, 21);
			this.label5.TabIndex = 15;
			this.label5.Text = "Zip code";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tPostalCode
			// 
			this.tPostalCode.Location = new System.Drawing.Point(117, 126);
			this.tPostalCode.Name = "tPostalCode";
			this.tPostalCode.Size = new System.Drawing.Size(100, 20);
			this.tPostalCode.TabIndex = 4;
			// 
			// ClientEditorForm
			// 
			this.AcceptButton = this.bOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bCancel;
			this.ClientSize = new System.Drawing.Size(329, 195);
			this.Controls.Add(this.tPostalCode);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.tState);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.tCity);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.tAddress);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tName);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.bCancel);
			this.Controls.Add(this.bOK);
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ClientEditorForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Client Editor";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ClientEditorFormClosing);
			this.Load += new System.EventHandler(this.ClientEditorLoad);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		private System.Windows.Forms.TextBox tPostalCode;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox tState;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox tCity;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox tAddress;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.Button bCancel;

		#endregion
	}
}
