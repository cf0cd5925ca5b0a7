/*
 * Adds a second row at y=27 under the inherited period field: a "Day" label, a day-number box that
 * passes keys through the numeric key validator, and "of the month". It also labels the period in
 * months.
 */
namespace Galnelin.Executables.N10010.Controls
{
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

	/// <summary>
	/// Monthly pattern panel: the base period field, labelled in months, plus a day number.
	/// </summary>
	internal class MonthlyControl : BaseRecurringPeriodControl
	{
		private System.ComponentModel.IContainer	components = null;
		
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// TabIndex 0 is lower than the inherited period field's 10, so the day number comes first
		/// in tab order.
		/// </summary>
		internal System.Windows.Forms.TextBox tDayNumber;
		private System.Windows.Forms.Label label2;
		internal MonthlyControl() : base()
		{
			InitializeComponent();
		}
		
		//EVENTS
		void TDayNumberKeyPress(object sender, KeyPressEventArgs e)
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
			this.label2 = new System.Windows.Forms.Label();
			this.tDayNumber = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// periodlabel
			// 
			this.periodlabel.Text = "months";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(0, 27);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(54, 20);
			this.label2.TabIndex = 17;
			this.label2.Text = "Day";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tDayNumber
			// 
			this.tDayNumber.Location = new System.Drawing.Point(54, 27);
			this.tDayNumber.Name = "tDayNumber";
			this.tDayNumber.Size = new System.Drawing.Size(36, 20);
			this.tDayNumber.TabIndex = 0;
			this.tDayNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TDayNumberKeyPress);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(90, 27);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 20);
			this.label3.TabIndex = 15;
			this.label3.Text = "of the month";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MonthlyControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tDayNumber);
			this.Controls.Add(this.label3);
			this.Name = "MonthlyControl";
			this.Size = new System.Drawing.Size(219, 78);
			this.Controls.SetChildIndex(this.periodlabel, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this.tDayNumber, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
