namespace Galnelin.Executables.N10010.Forms
{
	partial class ScheduleEditorForm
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
			this.cService = new System.Windows.Forms.ComboBox();
			this.cDemand = new System.Windows.Forms.RadioButton();
			this.cRecurring = new System.Windows.Forms.RadioButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// bCancel
			// 
			this.bCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bCancel.Location = new System.Drawing.Point(177, 402);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(72, 23);
			this.bCancel.TabIndex = 5;
			this.bCancel.Text = "Cancel";
			this.bCancel.UseVisualStyleBackColor = true;
			// 
			// bOK
			// 
			this.bOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.bOK.Location = new System.Drawing.Point(99, 402);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(72, 23);
			this.bOK.TabIndex = 4;
			this.bOK.Text = "OK";
			this.bOK.UseVisualStyleBackColor = true;
			this.bOK.Click += new System.EventHandler(this.BOKClick);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(9, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(90, 21);
			this.label1.TabIndex = 6;
			this.label1.Text = "Service";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cService
			// 
			this.cService.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cService.Location = new System.Drawing.Point(99, 9);
			this.cService.Name = "cService";
			this.cService.Size = new System.Drawing.Size(226, 21);
			this.cService.TabIndex = 0;
			this.cService.SelectedIndexChanged += new System.EventHandler(this.CServiceSelectedIndexChanged);
			// 
			// cDemand
			// 
			this.cDemand.Location = new System.Drawing.Point(9, 39);
			this.cDemand.Name = "cDemand";
			this.cDemand.Size = new System.Drawing.Size(90, 21);
			this.cDemand.TabIndex = 1;
			this.cDemand.TabStop = true;
			this.cDemand.Text = "On demand";
			this.cDemand.UseVisualStyleBackColor = true;
			this.cDemand.CheckedChanged += new System.EventHandler(this.CDemandCheckedChanged);
			// 
			// cRecurring
			// 
			this.cRecurring.Location = new System.Drawing.Point(99, 39);
			this.cRecurring.Name = "cRecurring";
			this.cRecurring.Size = new System.Drawing.Size(90, 21);
			this.cRecurring.TabIndex = 2;
			this.cRecurring.TabStop = true;
			this.cRecurring.Text = "Recurring";
			this.cRecurring.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.Location = new System.Drawing.Point(9, 66);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(330, 300);
			this.panel1.TabIndex = 3;
			// 
			// ScheduleEditorForm
			// 
			this.AcceptButton = this.bOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bCancel;
			this.ClientSize = new System.Drawing.Size(348, 435);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.cRecurring);
			this.Controls.Add(this.cDemand);
			this.Controls.Add(this.cService);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.bCancel);
			this.Controls.Add(this.bOK);
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ScheduleEditorForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Schedules";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ScheduleEditorFormClosing);
			this.Load += new System.EventHandler(this.ScheduleEditorLoad);
			this.ResumeLayout(false);

		}
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RadioButton cRecurring;
		private System.Windows.Forms.RadioButton cDemand;
		private System.Windows.Forms.ComboBox cService;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.Button bCancel;

		#endregion
	}
}
