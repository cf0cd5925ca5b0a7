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
			this.label6 = new System.Windows.Forms.Label();
			this.lvTelephones = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.bAddTelephone = new System.Windows.Forms.Button();
			this.bEditTelephone = new System.Windows.Forms.Button();
			this.bRemoveTelephone = new System.Windows.Forms.Button();
			this.label7 = new System.Windows.Forms.Label();
			this.lvServices = new System.Windows.Forms.ListView();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.bEditService = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// bCancel
			// 
			this.bCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bCancel.Location = new System.Drawing.Point(228, 402);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(72, 23);
			this.bCancel.TabIndex = 12;
			this.bCancel.Text = "Cancel";
			this.bCancel.UseVisualStyleBackColor = true;
			// 
			// bOK
			// 
			this.bOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.bOK.Location = new System.Drawing.Point(156, 402);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(72, 23);
			this.bOK.TabIndex = 11;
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
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(18, 153);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(117, 21);
			this.label6.TabIndex = 16;
			this.label6.Text = "Telephone numbers";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lvTelephones
			// 
			this.lvTelephones.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.columnHeader1,
									this.columnHeader2,
									this.columnHeader3});
			this.lvTelephones.FullRowSelect = true;
			this.lvTelephones.HideSelection = false;
			this.lvTelephones.Location = new System.Drawing.Point(18, 174);
			this.lvTelephones.MultiSelect = false;
			this.lvTelephones.Name = "lvTelephones";
			this.lvTelephones.Size = new System.Drawing.Size(340, 90);
			this.lvTelephones.TabIndex = 5;
			this.lvTelephones.UseCompatibleStateImageBehavior = false;
			this.lvTelephones.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Number";
			this.columnHeader1.Width = 120;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Description";
			this.columnHeader2.Width = 150;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Default";
			this.columnHeader3.Width = 50;
			// 
			// bAddTelephone
			// 
			this.bAddTelephone.Location = new System.Drawing.Point(370, 174);
			this.bAddTelephone.Name = "bAddTelephone";
			this.bAddTelephone.Size = new System.Drawing.Size(72, 23);
			this.bAddTelephone.TabIndex = 6;
			this.bAddTelephone.Text = "Add";
			this.bAddTelephone.UseVisualStyleBackColor = true;
			this.bAddTelephone.Click += new System.EventHandler(this.BAddTelephoneClick);
			// 
			// bEditTelephone
			// 
			this.bEditTelephone.Location = new System.Drawing.Point(370, 201);
			this.bEditTelephone.Name = "bEditTelephone";
			this.bEditTelephone.Size = new System.Drawing.Size(72, 23);
			this.bEditTelephone.TabIndex = 7;
			this.bEditTelephone.Text = "Edit";
			this.bEditTelephone.UseVisualStyleBackColor = true;
			this.bEditTelephone.Click += new System.EventHandler(this.BEditTelephoneClick);
			// 
			// bRemoveTelephone
			// 
			this.bRemoveTelephone.Location = new System.Drawing.Point(370, 228);
			this.bRemoveTelephone.Name = "bRemoveTelephone";
			this.bRemoveTelephone.Size = new System.Drawing.Size(72, 23);
			this.bRemoveTelephone.TabIndex = 8;
			this.bRemoveTelephone.Text = "Remove";
			this.bRemoveTelephone.UseVisualStyleBackColor = true;
			this.bRemoveTelephone.Click += new System.EventHandler(this.BRemoveTelephoneClick);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(18, 273);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(117, 21);
			this.label7.TabIndex = 17;
			this.label7.Text = "Services";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lvServices
			// 
			this.lvServices.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.columnHeader4,
									this.columnHeader5,
									this.columnHeader6,
									this.columnHeader7,
									this.columnHeader8});
			this.lvServices.FullRowSelect = true;
			this.lvServices.HideSelection = false;
			this.lvServices.Location = new System.Drawing.Point(18, 294);
			this.lvServices.MultiSelect = false;
			this.lvServices.Name = "lvServices";
			this.lvServices.Size = new System.Drawing.Size(340, 90);
			this.lvServices.TabIndex = 9;
			this.lvServices.UseCompatibleStateImageBehavior = false;
			this.lvServices.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Service";
			this.columnHeader4.Width = 80;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Date";
			this.columnHeader5.Width = 70;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Status";
			this.columnHeader6.Width = 55;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Priority";
			this.columnHeader7.Width = 55;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Address";
			this.columnHeader8.Width = 75;
			// 
			// bEditService
			// 
			this.bEditService.Location = new System.Drawing.Point(370, 294);
			this.bEditService.Name = "bEditService";
			this.bEditService.Size = new System.Drawing.Size(72, 23);
			this.bEditService.TabIndex = 10;
			this.bEditService.Text = "Edit";
			this.bEditService.UseVisualStyleBackColor = true;
			this.bEditService.Click += new System.EventHandler(this.BEditServiceClick);
			// 
			// ClientEditorForm
			// 
			this.AcceptButton = this.bOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bCancel;
			this.ClientSize = new System.Drawing.Size(456, 435);
			this.Controls.Add(this.bEditService);
			this.Controls.Add(this.lvServices);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.bRemoveTelephone);
			this.Controls.Add(this.bEditTelephone);
			this.Controls.Add(this.bAddTelephone);
			this.Controls.Add(this.lvTelephones);
			this.Controls.Add(this.label6);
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
		private System.Windows.Forms.Button bEditService;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ListView lvServices;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button bRemoveTelephone;
		private System.Windows.Forms.Button bEditTelephone;
		private System.Windows.Forms.Button bAddTelephone;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ListView lvTelephones;
		private System.Windows.Forms.Label label6;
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
