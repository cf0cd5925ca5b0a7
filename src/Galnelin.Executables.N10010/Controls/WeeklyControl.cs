/*
 * A panel for weekly recurrence, built on the base recurring-period control, with seven day check
 * boxes and the inherited period label set to "weeks". The Schedule properties read and write the
 * check boxes directly, so they hold no state of their own. ValidateData runs the base checks
 * first and then requires at least one ticked day.
 */
namespace Galnelin.Executables.N10010.Controls
{
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Galnelin.Executables.N10010.Forms;
using Galnelin.Miscellaneous.N490003;

	internal class WeeklyControl : BaseRecurringPeriodControl
	{
		private System.ComponentModel.IContainer	components = null;
		internal System.Windows.Forms.CheckBox cSunday;
		internal System.Windows.Forms.CheckBox cSaturday;
		internal System.Windows.Forms.CheckBox cFriday;
		internal System.Windows.Forms.CheckBox cThursday;
		internal System.Windows.Forms.CheckBox cWednesday;
		internal System.Windows.Forms.CheckBox cTuesday;
		internal System.Windows.Forms.CheckBox cMonday;
		private System.Windows.Forms.Label label1;
		internal WeeklyControl() : base()
		{
			InitializeComponent();
		}
		
		
		/// <summary>
		/// Setting a property changes the check box on screen at once.
		/// </summary>
		internal bool ScheduleMonday
		{
			get {return cMonday.Checked;}
			set { cMonday.Checked = value;}
		}
		
		internal bool ScheduleTuesday
		{
			get {return cTuesday.Checked;}
			set { cTuesday.Checked = value;}
		}
		
		internal bool ScheduleWednesday
		{
			get {return this.cWednesday.Checked;}
			set { this.cWednesday.Checked = value;}
		}
		
		internal bool ScheduleThursday
		{
			get {return this.cThursday.Checked;}
			set { this.cThursday.Checked = value;}
		}
		
		internal bool ScheduleFriday
		{
			get {return this.cFriday.Checked;}
			set { this.cFriday.Checked = value;}
		}
		
		internal bool ScheduleSaturday
		{
			get {return this.cSaturday.Checked;}
			set { this.cSaturday.Checked = value;}
		}
		
		internal bool ScheduleSunday
		{
			get {return this.cSunday.Checked;}
			set { this.cSunday.Checked = value;}
		}
		
		
		internal override Galnelin.Executables.N10010.Forms.ScheduleEditorForm.InvalidEntry ValidateData()
		{
			// A base failure is returned unchanged, so its control and message take precedence
			// over the day check.
			Galnelin.Executables.N10010.Forms.ScheduleEditorForm.InvalidEntry invalid = base.ValidateData();
			
			if(invalid.Valid == false) {
				return invalid;
			}
			else
			{
				invalid.Valid = true;
			}
			
			// The expression is true if any box is ticked; for example, with only Sunday ticked it
			// is true and the entry stays valid.
			if(!(this.cMonday.Checked | this.cTuesday.Checked | this.cWednesday.Checked | this.cThursday.Checked |
				 this.cFriday.Checked | this.cSaturday.Checked | this.cSunday.Checked))
			{
				invalid.Valid = false;
				// Names Monday, tab index 0, as the control for the error.
				invalid.Control = this.cMonday;
				invalid.Message = "At least one day must be checked";
			}
			
			return invalid;
		}
		
		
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
		/// <summary>
		/// Monday to Thursday form the left column at x 0 and Friday to Sunday the right at x 99,
		/// in rows 27 px apart starting at y 27.
		/// </summary>
		private void InitializeComponent() {
			this.label1 = new System.Windows.Forms.Label();
			this.cMonday = new System.Windows.Forms.CheckBox();
			this.cTuesday = new System.Windows.Forms.CheckBox();
			this.cWednesday = new System.Windows.Forms.CheckBox();
			this.cThursday = new System.Windows.Forms.CheckBox();
			this.cFriday = new System.Windows.Forms.CheckBox();
			this.cSaturday = new System.Windows.Forms.CheckBox();
			this.cSunday = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// periodlabel
			// 
			this.periodlabel.Text = "weeks";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(45, 20);
			this.label1.TabIndex = 3;
			this.label1.Text = "Every:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cMonday
			// 
			this.cMonday.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cMonday.Location = new System.Drawing.Point(0, 27);
			this.cMonday.Name = "cMonday";
			this.cMonday.Size = new System.Drawing.Size(90, 21);
			this.cMonday.TabIndex = 0;
			this.cMonday.Text = "Monday";
			this.cMonday.UseVisualStyleBackColor = true;
			// 
			// cTuesday
			// 
			this.cTuesday.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cTuesday.Location = new System.Drawing.Point(0, 54);
			this.cTuesday.Name = "cTuesday";
			this.cTuesday.Size = new System.Drawing.Size(90, 21);
			this.cTuesday.TabIndex = 1;
			this.cTuesday.Text = "Tuesday";
			this.cTuesday.UseVisualStyleBackColor = true;
			// 
			// cWednesday
			// 
			this.cWednesday.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cWednesday.Location = new System.Drawing.Point(0, 81);
			this.cWednesday.Name = "cWednesday";
			this.cWednesday.Size = new System.Drawing.Size(90, 21);
			this.cWednesday.TabIndex = 2;
			this.cWednesday.Text = "Wednesday";
			this.cWednesday.UseVisualStyleBackColor = true;
			// 
			// cThursday
			// 
			this.cThursday.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cThursday.Location = new System.Drawing.Point(0, 108);
			this.cThursday.Name = "cThursday";
			this.cThursday.Size = new System.Drawing.Size(90, 21);
			this.cThursday.TabIndex = 3;
			this.cThursday.Text = "Thursday";
			this.cThursday.UseVisualStyleBackColor = true;
			// 
			// cFriday
			// 
			this.cFriday.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cFriday.Location = new System.Drawing.Point(99, 27);
			this.cFriday.Name = "cFriday";
			this.cFriday.Size = new System.Drawing.Size(90, 21);
			this.cFriday.TabIndex = 4;
			this.cFriday.Text = "Friday";
			this.cFriday.UseVisualStyleBackColor = true;
			// 
			// cSaturday
			// 
			this.cSaturday.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cSaturday.Location = new System.Drawing.Point(99, 54);
			this.cSaturday.Name = "cSaturday";
			this.cSaturday.Size = new System.Drawing.Size(90, 21);
			this.cSaturday.TabIndex = 5;
			this.cSaturday.Text = "Saturday";
			this.cSaturday.UseVisualStyleBackColor = true;
			// 
			// cSunday
			// 
			this.cSunday.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cSunday.Location = new System.Drawing.Point(99, 81);
			this.cSunday.Name = "cSunday";
			this.cSunday.Size = new System.Drawing.Size(90, 21);
			this.cSunday.TabIndex = 6;
			this.cSunday.Text = "Sunday";
			this.cSunday.UseVisualStyleBackColor = true;
			// 
			// WeeklyControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.cSunday);
			this.Controls.Add(this.cSaturday);
			this.Controls.Add(this.cFriday);
			this.Controls.Add(this.cThursday);
			this.Controls.Add(this.cWednesday);
			this.Controls.Add(this.cTuesday);
			this.Controls.Add(this.cMonday);
			this.Controls.Add(this.label1);
			this.Name = "WeeklyControl";
			this.Size = new System.Drawing.Size(203, 138);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.cMonday, 0);
			this.Controls.SetChildIndex(this.cTuesday, 0);
			this.Controls.SetChildIndex(this.cWednesday, 0);
			this.Controls.SetChildIndex(this.cThursday, 0);
			this.Controls.SetChildIndex(this.cFriday, 0);
			this.Controls.SetChildIndex(this.cSaturday, 0);
			this.Controls.SetChildIndex(this.cSunday, 0);
			this.Controls.SetChildIndex(this.periodlabel, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
