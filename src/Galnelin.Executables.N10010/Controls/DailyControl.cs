using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Galnelin.Executables.N10010.Forms;

namespace Galnelin.Executables.N10010.Controls
{
	/// <summary>
	/// Summary description for DailyControl.
	/// </summary>
	internal class DailyControl : BaseRecurringPeriodControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		internal System.Windows.Forms.CheckBox cWeekends;

		internal DailyControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Reads and writes the check box directly, so the property and what the user sees always
		/// agree.
		/// </summary>
		internal bool ScheduleWeekends
		{
			get
			{
				return cWeekends.Checked;
			}
			set
			{
				cWeekends.Checked = value;
			}
		}

		#region ScheduleControl Members

		/// <summary>
		/// Adds no rules of its own; the result is whatever the recurring-period base decides.
		/// </summary>
		internal override ScheduleEditorForm.InvalidEntry ValidateData()
		{
			return base.ValidateData();
		}

		#endregion


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cWeekends = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// periodlabel
			// 
			this.periodlabel.Text = "days";
			// 
			// cWeekends
			// 
			this.cWeekends.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cWeekends.Location = new System.Drawing.Point(0, 27);
			this.cWeekends.Name = "cWeekends";
			this.cWeekends.Size = new System.Drawing.Size(126, 24);
			this.cWeekends.TabIndex = 0;
			this.cWeekends.Text = "Include weekends";
			this.cWeekends.UseVisualStyleBackColor = true;
			// 
			// DailyControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.cWeekends);
			this.Name = "DailyControl";
			this.Size = new System.Drawing.Size(169, 78);
			this.Controls.SetChildIndex(this.cWeekends, 0);
			this.Controls.SetChildIndex(this.periodlabel, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
