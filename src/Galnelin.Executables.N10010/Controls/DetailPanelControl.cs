using System;
using System.Windows.Forms;

namespace Galnelin.Executables.N10010.Controls
{
	/// <summary>
	/// Stacks DetailControls top down in the order they are added; scrolls when they outgrow it.
	/// </summary>
	internal class DetailPanelControl : System.Windows.Forms.UserControl
	{
		internal DetailPanelControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Docked-top controls stack with the last one added on top, so each new one is brought to
		/// the front: it lays out last, below the others.
		/// </summary>
		internal void AddControl(DetailControl control)
		{
			control.Dock = DockStyle.Top;
			Controls.Add(control);
			control.BringToFront();
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DetailPanelControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Name = "DetailPanelControl";
			this.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.Size = new System.Drawing.Size(200, 200);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
