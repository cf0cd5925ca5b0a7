namespace Galnelin.Executables.N10010.Forms
{
	partial class MainForm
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
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.clientsMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.newClientMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.toolsMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.errorLogMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.groupsMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.schedulesMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.mainPanel = new Galnelin.Executables.N10010.Controls.MainPanelControl();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.clientsMenu,
			this.toolsMenu});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(713, 24);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// clientsMenu
			// 
			this.clientsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.newClientMenu});
			this.clientsMenu.Name = "clientsMenu";
			this.clientsMenu.Size = new System.Drawing.Size(55, 20);
			this.clientsMenu.Text = "Clients";
			// 
			// newClientMenu
			// 
			this.newClientMenu.Name = "newClientMenu";
			this.newClientMenu.Size = new System.Drawing.Size(152, 22);
			this.newClientMenu.Text = "New client";
			this.newClientMenu.Click += new System.EventHandler(this.NewClientClick);
			// 
			// toolsMenu
			// 
			this.toolsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.errorLogMenu,
			this.groupsMenu,
			this.schedulesMenu});
			this.toolsMenu.Name = "toolsMenu";
			this.toolsMenu.Size = new System.Drawing.Size(48, 20);
			this.toolsMenu.Text = "Tools";
			// 
			// errorLogMenu
			// 
			this.errorLogMenu.Name = "errorLogMenu";
			this.errorLogMenu.Size = new System.Drawing.Size(152, 22);
			this.errorLogMenu.Text = "Error log";
			this.errorLogMenu.Click += new System.EventHandler(this.ErrorLogClick);
			// 
			// groupsMenu
			// 
			this.groupsMenu.Name = "groupsMenu";
			this.groupsMenu.Size = new System.Drawing.Size(152, 22);
			this.groupsMenu.Text = "Groups";
			this.groupsMenu.Click += new System.EventHandler(this.GroupsClick);
			// 
			// schedulesMenu
			// 
			this.schedulesMenu.Name = "schedulesMenu";
			this.schedulesMenu.Size = new System.Drawing.Size(152, 22);
			this.schedulesMenu.Text = "Schedules";
			this.schedulesMenu.Click += new System.EventHandler(this.SchedulesClick);
			// 
			// mainPanel
			// 
			this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainPanel.Location = new System.Drawing.Point(0, 24);
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.Size = new System.Drawing.Size(713, 405);
			this.mainPanel.TabIndex = 1;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(713, 429);
			this.Controls.Add(this.mainPanel);
			this.Controls.Add(this.menuStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MainForm";
			this.Text = "Futures";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFormFormClosing);
			this.Load += new System.EventHandler(this.MainFormLoad);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem clientsMenu;
		private System.Windows.Forms.ToolStripMenuItem newClientMenu;
		private System.Windows.Forms.ToolStripMenuItem toolsMenu;
		private System.Windows.Forms.ToolStripMenuItem errorLogMenu;
		private System.Windows.Forms.ToolStripMenuItem groupsMenu;
		private System.Windows.Forms.ToolStripMenuItem schedulesMenu;
		private Galnelin.Executables.N10010.Controls.MainPanelControl mainPanel;

		#endregion
	}
}
