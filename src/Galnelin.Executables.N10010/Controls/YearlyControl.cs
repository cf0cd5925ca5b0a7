/*
 * Supplies the yearly pattern inputs for RecurringControl by adding a day-of-month box and a month
 * list to the period field of its base panel. RecurringControl reads tDayNumber and cMonth
 * directly and converts between the list's zero-based index and month numbers 1 to 12. It calls
 * this panel's ValidateData, which adds a day range check to the base checks.
 */
namespace Galnelin.Executables.N10010.Controls
{
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Galnelin.Executables.N10010.Forms;
using Galnelin.Miscellaneous.N490003;

	/// <summary>
	/// Yearly pattern panel: the base period field, labelled in years, plus a day number and a
	/// month list.
	/// </summary>
	internal class YearlyControl : BaseRecurringPeriodControl
	{
		private System.ComponentModel.IContainer	components = null;
		
		internal System.Windows.Forms.ComboBox cMonth;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		internal System.Windows.Forms.TextBox tDayNumber;
		private System.Windows.Forms.Label label2;
		internal YearlyControl() : base()
		{
			InitializeComponent();
			// Preselects January so SelectedIndex is never -1. Otherwise ScheduleMonthNumber would
			// return 0.
			cMonth.SelectedIndex = 0;
		}
		
		/// <summary>
		/// Reads and writes the day box as a number, so code using it skips the text conversion.
		/// </summary>
		internal int ScheduleDayNumber
		{
			// Throws on empty or non-numeric text.
			get {return Convert.ToInt32(this.tDayNumber.Text);}
			set { this.tDayNumber.Text = value.ToString();}
		}
		
		internal int ScheduleMonthNumber
		{
			// Turns the zero-based list index into a month number. For example, index 0 (January)
			// gives 1.
			get {return cMonth.SelectedIndex + 1;}
			// Accepts 1 to 12. For example, 12 selects index 11; values outside that range throw.
			set { this.cMonth.SelectedIndex = value - 1;}
		}
		
		/// <summary>
		/// Returns the base panel's failure unchanged if it has one. Otherwise it checks the day
		/// box for emptiness, then for the range 1 to 31.
		/// </summary>
		internal override Galnelin.Executables.N10010.Forms.ScheduleEditorForm.InvalidEntry ValidateData()
		{
			Galnelin.Executables.N10010.Forms.ScheduleEditorForm.InvalidEntry invalid = base.ValidateData();
			
			if(invalid.Valid == false) {
				return invalid;
			}
			else
			{
				invalid.Valid = true;
			}
			
			// Emptiness is tested first because Convert.ToInt32 throws on empty text.
			if(this.tDayNumber.Text == string.Empty)
			{
				invalid.Valid = false;
				invalid.Control = this.tDayNumber;
				invalid.Message = "Day of the month must be specified";
				return invalid;
			}
			
			// Only the 1 to 31 range is tested, not the selected month's length. For example, "32"
			// fails and "15" passes.
			if(Convert.ToInt32(tDayNumber.Text) < 1 || Convert.ToInt32(tDayNumber.Text) > 31)
			{
				invalid.Valid = false;
				invalid.Control = this.tDayNumber;
				invalid.Message = "Day of the month value must be from 1 to 31";
				return invalid;
			}
			
			return invalid;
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
		/// <summary>
		/// periodlabel comes from the base panel and is relabelled "years" here. The SetChildIndex
		/// calls move each listed control to the front of the z-order. cMonth is a DropDownList, so
		/// only the twelve listed months can be chosen.
		/// </summary>
		private void InitializeComponent() {
			this.label2 = new System.Windows.Forms.Label();
			this.tDayNumber = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.cMonth = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// periodlabel
			// 
			this.periodlabel.Text = "years";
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
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(0, 54);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(54, 20);
			this.label4.TabIndex = 20;
			this.label4.Text = "Month";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cMonth
			// 
			this.cMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cMonth.FormattingEnabled = true;
			this.cMonth.Items.AddRange(new object[] {
									"January",
									"February",
									"March",
									"April",
									"May",
									"June",
									"July",
									"August",
									"September",
									"October",
									"November",
									"December"});
			this.cMonth.Location = new System.Drawing.Point(54, 54);
			this.cMonth.Name = "cMonth";
			this.cMonth.Size = new System.Drawing.Size(121, 21);
			this.cMonth.TabIndex = 1;
			// 
			// YearlyControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.cMonth);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tDayNumber);
			this.Controls.Add(this.label3);
			this.Name = "YearlyControl";
			this.Size = new System.Drawing.Size(219, 146);
			this.Controls.SetChildIndex(this.periodlabel, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this.tDayNumber, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.label4, 0);
			this.Controls.SetChildIndex(this.cMonth, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
