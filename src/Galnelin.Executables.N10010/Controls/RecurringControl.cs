/*
 * Edits a recurring schedule: the user picks a pattern (daily, weekly, monthly or yearly) and an
 * end rule, and the control converts between those inputs and a Recurring object. Each pattern
 * radio button's handler replaces the panel held in baserecurring. LoadSchedule, ValidateData and
 * GetSchedule each read whichever panel is current and choose their branch by its runtime type.
 * LoadSchedule relies on that swap happening at once when it checks a pattern button, so it can
 * fill the new panel on the next line. GetSchedule converts text without further checks, so
 * ValidateData must pass first.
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
	/// Hosts the pattern choice, whose detail panel is swapped into panel1 and held in
	/// baserecurring, and the end rule ("Range") radio buttons.
	/// </summary>
	internal class RecurringControl : ScheduleControl
	{
		/// <summary>
		/// Null until the constructor checks cDaily. After that it always refers to the panel
		/// currently inside panel1, and each pattern handler disposes and replaces it.
		/// </summary>
		private Galnelin.Executables.N10010.Controls.BaseRecurringPeriodControl baserecurring;
		
		/// <summary>
		/// Nothing assigns this, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.IContainer	components = null;
		
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RadioButton cDaily;
		private System.Windows.Forms.RadioButton cWeekly;
		private System.Windows.Forms.RadioButton cMonthly;
		private System.Windows.Forms.RadioButton cYearly;
		private System.Windows.Forms.GroupBox groupBox1;
		internal System.Windows.Forms.RadioButton cNoEnd;
		internal System.Windows.Forms.RadioButton cAfterRecurrence;
		internal System.Windows.Forms.TextBox tRecurrences;
		internal System.Windows.Forms.RadioButton cEndOn;
		internal System.Windows.Forms.DateTimePicker cEndDate;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox2;
		
		internal RecurringControl() : base()
		{
			// Must run before the Checked assignments below, because it creates the buttons and
			// attaches the handlers those assignments rely on.
			InitializeComponent();
			
			// Setting these raises their CheckedChanged handlers. That puts a DailyControl in
			// baserecurring and disables both end inputs, so ValidateData and GetSchedule have a
			// panel to read before the user touches anything.
			cDaily.Checked = true;
			cNoEnd.Checked = true;
		}
		
		/// <summary>
		/// Starts from the current panel's own result. The first failure found here overwrites
		/// Valid, Control and Message, so focus goes to the field named by that failure.
		/// </summary>
		internal override Galnelin.Executables.N10010.Forms.ScheduleEditorForm.InvalidEntry ValidateData()
		{
			Galnelin.Executables.N10010.Forms.ScheduleEditorForm.InvalidEntry invalidentry = baserecurring.ValidateData();
			
			//ENDING CONDITIONS
			if(this.cAfterRecurrence.Checked && this.tRecurrences.Text == string.Empty)
			{
				// Only the count box is tested here, and only when "After" is selected. Each check
				// returns on its first failure, so errors are reported in this order: end rule,
				// then period, then pattern details, then the panel's own verdict.
				invalidentry.Valid = false;
				invalidentry.Control = this.tRecurrences;
				invalidentry.Message = "Recurrences value is not set";
				return invalidentry;
			}
			
			// tPeriod belongs to the shared base panel, so this check covers every pattern.
			if(baserecurring.tPeriod.Text == string.Empty) 
			{
				invalidentry.Valid = false;
				invalidentry.Control = baserecurring.tPeriod;
				invalidentry.Message = "Period is not set";
				return invalidentry;
			}
			
			//WEEKLY
			if(baserecurring is Galnelin.Executables.N10010.Controls.WeeklyControl)
			{
				// The single | evaluates every box. The result is the same as with ||: the entry
				// fails only when all seven are clear, and focus goes to Monday.
				Galnelin.Executables.N10010.Controls.WeeklyControl wc = (Galnelin.Executables.N10010.Controls.WeeklyControl)baserecurring;
				if(!(wc.cMonday.Checked | wc.cTuesday.Checked | wc.cWednesday.Checked | wc.cThursday.Checked |
				   wc.cFriday.Checked | wc.cSaturday.Checked | wc.cSunday.Checked))
				{
					invalidentry.Valid = false;
					invalidentry.Control = wc.cMonday;
					invalidentry.Message = "No days have been selected";
					return invalidentry;
				}
			}
			//MONTHLY
			else if(baserecurring is Galnelin.Executables.N10010.Controls.MonthlyControl)
			{
				// The || stops at empty text, so Convert.ToInt32 only sees a non-empty string.
				// Values below 1 fail, for example "0", but no upper limit is tested here.
				if(((Galnelin.Executables.N10010.Controls.MonthlyControl)baserecurring).tDayNumber.Text == string.Empty ||
				   Convert.ToInt32(((Galnelin.Executables.N10010.Controls.MonthlyControl)baserecurring).tDayNumber.Text) < 1)
				{
					invalidentry.Valid = false;
					invalidentry.Control = ((Galnelin.Executables.N10010.Controls.MonthlyControl)baserecurring).tDayNumber;
					invalidentry.Message = "Day of the month is missing";
					return invalidentry;
				}
			}
			//YEARLY
			else if(baserecurring is Galnelin.Executables.N10010.Controls.YearlyControl)
			{
				// Only emptiness is tested here. The 1 to 31 range check lives in
				// YearlyControl.ValidateData, which already ran through the call at the top.
				if(((Galnelin.Executables.N10010.Controls.YearlyControl)baserecurring).tDayNumber.Text == string.Empty)
				{
					invalidentry.Valid = false;
					invalidentry.Control = ((Galnelin.Executables.N10010.Controls.YearlyControl)baserecurring).tDayNumber;
					invalidentry.Message = "Day of the month is missing";
					return invalidentry;
				}
			}
			
			// Reached only when no check here failed, so the panel's own verdict decides.
			return invalidentry;
		}
		
		
		/// <summary>
		/// Fills the controls from a stored schedule: end rule first, then pattern, then period.
		/// The period must come last because checking a pattern button replaces the panel that
		/// holds tPeriod.
		/// </summary>
		internal override void LoadSchedule(ScheduleBase sbase)
		{
			// sbase must be a Recurring, or the cast throws. The End casts below assume End has
			// the subtype that EndDateType names.
			Recurring rec = (Recurring)sbase;
			
			//Ending Conditions
			switch(rec.EndDateType)
			{
				// An EndDateType outside these three cases leaves the end buttons as they were,
				// which after construction means "No end date".
				case EndDateType.None:
					cNoEnd.Checked = true;
					break;
				case EndDateType.Occurrences:
					cAfterRecurrence.Checked = true;
					this.tRecurrences.Text = ((Recurring.Occurrences)rec.End).Occurrence.ToString();
					break;
				case EndDateType.EndDate:
					cEndOn.Checked = true;
					// Value throws if the date lies outside the picker's MinDate to MaxDate range.
					this.cEndDate.Value = ((Recurring.EndDate)rec.End).Date;
					break;
			}
			
			switch(rec.RecurranceType)
			{
				case RecurrenceType.Daily:
					// Checking a pattern button runs its handler, which puts a new panel in
					// baserecurring. The cast on the next line depends on that panel matching the
					// type just checked.
					cDaily.Checked = true;
					((DailyControl)baserecurring).cWeekends.Checked = ((Recurring.Daily)rec.Recurrence).AllowWeekends;
					break;
				case RecurrenceType.Weekly:
					cWeekly.Checked = true;
					Recurring.Weekly weekly = (Recurring.Weekly)rec.Recurrence;
					WeeklyControl wc = (WeeklyControl)baserecurring;
					//Days of the week
					wc.cMonday.Checked = weekly.HasDay(DayOfWeek.Monday);
					wc.cTuesday.Checked = weekly.HasDay(DayOfWeek.Tuesday);
					wc.cWednesday.Checked = weekly.HasDay(DayOfWeek.Wednesday);
					wc.cThursday.Checked = weekly.HasDay(DayOfWeek.Thursday);
					wc.cFriday.Checked = weekly.HasDay(DayOfWeek.Friday);
					wc.cSaturday.Checked = weekly.HasDay(DayOfWeek.Saturday);
					wc.cSunday.Checked = weekly.HasDay(DayOfWeek.Sunday);
					break;
				case RecurrenceType.Monthly:
					cMonthly.Checked = true;
					Recurring.Monthly monthly = (Recurring.Monthly)rec.Recurrence;
					((MonthlyControl)baserecurring).tDayNumber.Text = monthly.MonthDayDate[0].ToString();
					break;
				case RecurrenceType.Yearly:
					cYearly.Checked = true;
					Recurring.Yearly yearly = (Recurring.Yearly)rec.Recurrence;
					YearlyControl yc = (YearlyControl)baserecurring;
					yc.tDayNumber.Text = yearly.MonthDayDate.ToString();
					// MonthNumber must be 1 to 12; anything else makes SelectedIndex throw. For
					// example, March (3) selects index 2.
					yc.cMonth.SelectedIndex = yearly.MonthNumber - 1;//Zero based index
					break;
			}
			// After the switch, whose pattern button may have put a new panel in baserecurring.
			baserecurring.tPeriod.Text = rec.Period.ToString();
		}
		
		
		/// <summary>
		/// Expects ValidateData to have passed. Convert.ToInt32 throws on empty text and on numbers
		/// beyond the Int32 range.
		/// </summary>
		internal override ScheduleBase GetSchedule()
		{
			// Builds a fresh Recurring from the current inputs rather than changing the one passed
			// to LoadSchedule.
			Recurring rec = new Recurring();
			rec.Period = Convert.ToInt32(baserecurring.tPeriod.Text);
			
			//Ending Conditions
			if(cNoEnd.Checked)
			{
				rec.EndDateType = EndDateType.None;
			}
			else if(cAfterRecurrence.Checked)
			{
				// The cast relies on EndDateType giving End the Occurrences subtype.
				rec.EndDateType = EndDateType.Occurrences;
				((Recurring.Occurrences)rec.End).Occurrence = Convert.ToInt32(this.tRecurrences.Text);
			}
			else if(cEndDate.Checked)
			{
				rec.EndDateType = EndDateType.EndDate;
				((Recurring.EndDate)rec.End).Date = this.cEndDate.Value;
			}
			
			
			// The pattern is taken from the panel's runtime type, not from the radio buttons. The
			// type is set before the cast because the cast assumes RecurranceType gives Recurrence
			// the matching subtype, as with End above.
			if(baserecurring is DailyControl)
			{
				rec.RecurranceType = RecurrenceType.Daily;
				((Recurring.Daily)rec.Recurrence).AllowWeekends = ((DailyControl)baserecurring).cWeekends.Checked;
			}
			else if(baserecurring is WeeklyControl)
			{
				rec.RecurranceType = RecurrenceType.Weekly;
				WeeklyControl wc = (WeeklyControl)baserecurring;
				// Starts with no days and ORs in each checked one. For example, Monday and Friday
				// give WeekDay.Monday | WeekDay.Friday. With nothing checked, w stays 0.
				WeekDay w = 0;
				if(wc.cMonday.Checked) w |= (WeekDay.Monday);
				if(wc.cTuesday.Checked) w |= (WeekDay.Tuesday);
				if(wc.cWednesday.Checked) w |= (WeekDay.Wednesday);
				if(wc.cThursday.Checked) w |= (WeekDay.Thursday);
				if(wc.cFriday.Checked) w |= (WeekDay.Friday);
				if(wc.cSaturday.Checked) w |= (WeekDay.Saturday);
				if(wc.cSunday.Checked) w |= (WeekDay.Sunday);
				((Recurring.Weekly)rec.Recurrence).WeekDays = 	w;
			}
			else if(baserecurring is MonthlyControl)
			{
				rec.RecurranceType = RecurrenceType.Monthly;
				((Recurring.Monthly)rec.Recurrence).MonthDayDate = new int[] {Convert.ToInt32(((MonthlyControl)baserecurring).tDayNumber.Text)};
			}
			else if(baserecurring is YearlyControl)
			{
				rec.RecurranceType = RecurrenceType.Yearly;
				Recurring.Yearly yearly = (Recurring.Yearly)rec.Recurrence;
				YearlyControl yc = (YearlyControl)baserecurring;
				yearly.MonthDayDate = Convert.ToInt32(yc.tDayNumber.Text);
				// Converts the zero-based index back to a month number. For example, index 2
				// (March) gives 3.
				yearly.MonthNumber = yc.cMonth.SelectedIndex + 1;
			}
			
			// If no known panel type matched, rec keeps only its period and end rule.
			return rec;
		}
		
		
		
		//EVENTS
		void CDailyCheckedChanged(object sender, EventArgs e)
		{
			// The pattern handlers run on every state change and always build a fresh panel.
			// Anything typed into the previous panel is dropped.
			DailyControl scontrol = new DailyControl();
			// The old panel is disposed before the new one is shown, so any reference to it held
			// elsewhere becomes unusable.
			if(baserecurring != null) baserecurring.Dispose();
			baserecurring = scontrol;
			scontrol.Dock = DockStyle.Fill;
			// Clearing first keeps panel1 at one child, the panel that baserecurring names.
			panel1.Controls.Clear();
			panel1.Controls.Add(scontrol);
		}
		
		/// <summary>
		/// Same swap as the daily handler, with a WeeklyControl.
		/// </summary>
		void CWeeklyCheckedChanged(object sender, EventArgs e)
		{
			WeeklyControl scontrol = new WeeklyControl();
			if(baserecurring != null) baserecurring.Dispose();
			baserecurring = scontrol;
			scontrol.Dock = DockStyle.Fill;
			panel1.Controls.Clear();
			panel1.Controls.Add(scontrol);
		}
		
		/// <summary>
		/// Same swap as the daily handler, with a MonthlyControl.
		/// </summary>
		void CMonthlyCheckedChanged(object sender, EventArgs e)
		{
			MonthlyControl scontrol = new MonthlyControl();
			if(baserecurring != null) baserecurring.Dispose();
			baserecurring = scontrol;
			scontrol.Dock = DockStyle.Fill;
			panel1.Controls.Clear();
			panel1.Controls.Add(scontrol);
		}
		
		/// <summary>
		/// Same swap as the daily handler, with a YearlyControl.
		/// </summary>
		void CYearlyCheckedChanged(object sender, EventArgs e)
		{
			YearlyControl scontrol = new YearlyControl();
			if(baserecurring != null) baserecurring.Dispose();
			baserecurring = scontrol;
			scontrol.Dock = DockStyle.Fill;
			panel1.Controls.Clear();
			panel1.Controls.Add(scontrol);
		}
		
		void TRecurrencesKeyPress(object sender, KeyPressEventArgs e)
		{
			StaticMethods.NumericKeyPressValidator(e);
		}
		
		void CNoEndCheckedChanged(object sender, EventArgs e)
		{
			// Each end rule enables only its own input, so the disabled one is never edited
			// alongside it.
			this.tRecurrences.Enabled = false;
			this.cEndDate.Enabled = false;
		}
		
		/// <summary>
		/// Enables only the count box. The count keeps its text, which starts as "1", so switching
		/// back restores the last value typed.
		/// </summary>
		void CAfterRecurrenceCheckedChanged(object sender, EventArgs e)
		{
			this.tRecurrences.Enabled = true;
			this.cEndDate.Enabled = false;
		}
		
		void CEndOnCheckedChanged(object sender, EventArgs e)
		{
			this.tRecurrences.Enabled = false;
			this.cEndDate.Enabled = true;
		}
		//EVENTS
		
		#region DISPOSE
		protected override void Dispose(bool disposing)
		{
			// Child controls, including the current pattern panel inside panel1, are disposed by
			// base.Dispose as part of the control tree.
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
		/// The pattern buttons sit in groupBox1 and the end buttons in groupBox2. Radio buttons are
		/// exclusive only within one container, so choosing a pattern never clears the end rule.
		/// tRecurrences starts at "1".
		/// </summary>
		private void InitializeComponent() {
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cEndDate = new System.Windows.Forms.DateTimePicker();
			this.cEndOn = new System.Windows.Forms.RadioButton();
			this.tRecurrences = new System.Windows.Forms.TextBox();
			this.cAfterRecurrence = new System.Windows.Forms.RadioButton();
			this.cNoEnd = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.cYearly = new System.Windows.Forms.RadioButton();
			this.cMonthly = new System.Windows.Forms.RadioButton();
			this.cWeekly = new System.Windows.Forms.RadioButton();
			this.cDaily = new System.Windows.Forms.RadioButton();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right));
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.cEndDate);
			this.groupBox2.Controls.Add(this.cEndOn);
			this.groupBox2.Controls.Add(this.tRecurrences);
			this.groupBox2.Controls.Add(this.cAfterRecurrence);
			this.groupBox2.Controls.Add(this.cNoEnd);
			this.groupBox2.Location = new System.Drawing.Point(0, 135);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(325, 100);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Range";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(117, 45);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(81, 23);
			this.label1.TabIndex = 5;
			this.label1.Text = "occurrences";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cEndDate
			// 
			this.cEndDate.CustomFormat = "ddd MM/dd/yy";
			this.cEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.cEndDate.Location = new System.Drawing.Point(72, 72);
			this.cEndDate.Name = "cEndDate";
			this.cEndDate.Size = new System.Drawing.Size(117, 20);
			this.cEndDate.TabIndex = 4;
			// 
			// cEndOn
			// 
			this.cEndOn.Location = new System.Drawing.Point(9, 72);
			this.cEndOn.Name = "cEndOn";
			this.cEndOn.Size = new System.Drawing.Size(63, 21);
			this.cEndOn.TabIndex = 3;
			this.cEndOn.TabStop = true;
			this.cEndOn.Text = "End on:";
			this.cEndOn.UseVisualStyleBackColor = true;
			this.cEndOn.CheckedChanged += new System.EventHandler(this.CEndOnCheckedChanged);
			// 
			// tRecurrences
			// 
			this.tRecurrences.Location = new System.Drawing.Point(72, 45);
			this.tRecurrences.Name = "tRecurrences";
			this.tRecurrences.Size = new System.Drawing.Size(36, 20);
			this.tRecurrences.TabIndex = 2;
			this.tRecurrences.Text = "1";
			this.tRecurrences.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TRecurrencesKeyPress);
			// 
			// cAfterRecurrence
			// 
			this.cAfterRecurrence.Location = new System.Drawing.Point(9, 45);
			this.cAfterRecurrence.Name = "cAfterRecurrence";
			this.cAfterRecurrence.Size = new System.Drawing.Size(54, 21);
			this.cAfterRecurrence.TabIndex = 1;
			this.cAfterRecurrence.TabStop = true;
			this.cAfterRecurrence.Text = "After:";
			this.cAfterRecurrence.UseVisualStyleBackColor = true;
			this.cAfterRecurrence.CheckedChanged += new System.EventHandler(this.CAfterRecurrenceCheckedChanged);
			// 
			// cNoEnd
			// 
			this.cNoEnd.Location = new System.Drawing.Point(9, 18);
			this.cNoEnd.Name = "cNoEnd";
			this.cNoEnd.Size = new System.Drawing.Size(104, 21);
			this.cNoEnd.TabIndex = 0;
			this.cNoEnd.TabStop = true;
			this.cNoEnd.Text = "No end date";
			this.cNoEnd.UseVisualStyleBackColor = true;
			this.cNoEnd.CheckedChanged += new System.EventHandler(this.CNoEndCheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right));
			this.groupBox1.Controls.Add(this.panel1);
			this.groupBox1.Controls.Add(this.cYearly);
			this.groupBox1.Controls.Add(this.cMonthly);
			this.groupBox1.Controls.Add(this.cWeekly);
			this.groupBox1.Controls.Add(this.cDaily);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(325, 126);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Pattern";
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
									| System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right));
			this.panel1.Location = new System.Drawing.Point(99, 18);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(216, 100);
			this.panel1.TabIndex = 4;
			// 
			// cYearly
			// 
			this.cYearly.Location = new System.Drawing.Point(9, 99);
			this.cYearly.Name = "cYearly";
			this.cYearly.Size = new System.Drawing.Size(90, 21);
			this.cYearly.TabIndex = 3;
			this.cYearly.TabStop = true;
			this.cYearly.Text = "Yearly";
			this.cYearly.UseVisualStyleBackColor = true;
			this.cYearly.CheckedChanged += new System.EventHandler(this.CYearlyCheckedChanged);
			// 
			// cMonthly
			// 
			this.cMonthly.Location = new System.Drawing.Point(9, 72);
			this.cMonthly.Name = "cMonthly";
			this.cMonthly.Size = new System.Drawing.Size(90, 21);
			this.cMonthly.TabIndex = 2;
			this.cMonthly.TabStop = true;
			this.cMonthly.Text = "Monthly";
			this.cMonthly.UseVisualStyleBackColor = true;
			this.cMonthly.CheckedChanged += new System.EventHandler(this.CMonthlyCheckedChanged);
			// 
			// cWeekly
			// 
			this.cWeekly.Location = new System.Drawing.Point(9, 45);
			this.cWeekly.Name = "cWeekly";
			this.cWeekly.Size = new System.Drawing.Size(90, 21);
			this.cWeekly.TabIndex = 1;
			this.cWeekly.TabStop = true;
			this.cWeekly.Text = "Weekly";
			this.cWeekly.UseVisualStyleBackColor = true;
			this.cWeekly.CheckedChanged += new System.EventHandler(this.CWeeklyCheckedChanged);
			// 
			// cDaily
			// 
			this.cDaily.Location = new System.Drawing.Point(9, 18);
			this.cDaily.Name = "cDaily";
			this.cDaily.Size = new System.Drawing.Size(90, 21);
			this.cDaily.TabIndex = 0;
			this.cDaily.TabStop = true;
			this.cDaily.Text = "Daily";
			this.cDaily.UseVisualStyleBackColor = true;
			this.cDaily.CheckedChanged += new System.EventHandler(this.CDailyCheckedChanged);
			// 
			// RecurringControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "RecurringControl";
			this.Size = new System.Drawing.Size(330, 240);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
