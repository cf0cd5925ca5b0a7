namespace Galnelin.Executables.N10010.Controls
{
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

	/// <summary>
	/// Base of the pattern panels: the period field and its unit label, on the top row. The
	/// panels lay out their own fields from y=27 and name the unit in periodlabel.
	/// </summary>
	internal class BaseRecurringPeriodControl : ScheduleControl
	{
		private System.ComponentModel.IContainer	components = null;
		internal System.Windows.Forms.TextBox tPeriod;
		protected System.Windows.Forms.Label periodlabel;
		
		internal BaseRecurringPeriodControl() : base()
		{
			InitializeComponent();
		}
		
		//EVENTS
		void TPeriodKeyPress(object sender, KeyPressEventArgs e)
		{
			StaticMethods.NumericKeyPressValidator(e);
		}
		//EVENTS
		
		#region DISPOSE
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
		
		#region  INITIALIZE COMPONENTS
		private void InitializeComponent() {
			this.tPeriod = new System.Windows.Forms.TextBox();
			this.periodlabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// tPeriod
			// 
			this.tPeriod.Location = new System.Drawing.Point(54, 0);
			this.tPeriod.Name = "tPeriod";
			this.tPeriod.Size = new System.Drawing.Size(36, 20);
			this.tPeriod.TabIndex = 10;
			this.tPeriod.Text = "1";
			this.tPeriod.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TPeriodKeyPress);
			// 
			// periodlabel
			// 
			this.periodlabel.Location = new System.Drawing.Point(90, 0);
			this.periodlabel.Name = "periodlabel";
			this.periodlabel.Size = new System.Drawing.Size(72, 20);
			this.periodlabel.TabIndex = 11;
			this.periodlabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BaseRecurringPeriodControl
			// 
			this.Controls.Add(this.tPeriod);
			this.Controls.Add(this.periodlabel);
			this.Name = "BaseRecurringPeriodControl";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
