/*
 * Exercises the schedule editor opened by the main window's Schedules handler, checking what it
 * saves by reading the Schedules table and parsing that text with ScheduleBase.Create. Edit opens
 * a fresh main window for each call and hands the editor to the test's answer. Recurring switches
 * the editor to a recurring schedule, and Service picks a service by its shown name. The first
 * test saves a weekly schedule and reopens the editor to see it loaded back. The second checks the
 * validation messages and a month chosen by a key press.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galnelin.Executables.N10010.Controls;
using Galnelin.Executables.N10010.Forms;
using Galnelin.Frameworks.N400005.Data;
using Galnelin.Miscellaneous.N490003;
using Galnelin.Tests;
using Xunit;

namespace Galnelin.Futures.Tests
{
	/// <summary>
	/// A service's schedule set through the main window's Schedules item.
	/// </summary>
	public class ScheduleTests
	{
		[Fact]
		public void AWeeklyScheduleIsSavedAndShownAgainADemandOneSaved()
		{
			Edit(f =>
			{
				Service(f, "News");
				RecurringControl rc = Recurring(f);
				FormDriver.Field<RadioButton>(rc, "cWeekly").Checked = true;
				WeeklyControl wc = FormDriver.Field<WeeklyControl>(rc, "baserecurring");
				// Monday and Friday are set directly, while Thursday goes through
				// FormDriver.Click, so its box must be visible and reachable at its centre on the
				// form.
				wc.tPeriod.Text = "2";
				wc.cMonday.Checked = wc.cFriday.Checked = true;
				FormDriver.Click(wc.cThursday);
				rc.cAfterRecurrence.Checked = true;
				rc.tRecurrences.Text = "3";
				// With valid input, OK saves the weekly schedule for News.
				FormDriver.Handler(f, "BOKClick");
			});

			Edit(f =>
			{
				// Checking Recurring again keeps the control the stored schedule loaded into.
				Service(f, "News");
				RecurringControl rc = Recurring(f);
				WeeklyControl wc = FormDriver.Field<WeeklyControl>(rc, "baserecurring");
				Assert.Equal("2", wc.tPeriod.Text);
				// The flags are listed Monday to Sunday, so the true entries are Monday, Thursday
				// and Friday.
				Assert.Equal(new[] { true, false, false, true, true, false, false },
					new[] { wc.cMonday, wc.cTuesday, wc.cWednesday, wc.cThursday, wc.cFriday, wc.cSaturday, wc.cSunday }.Select(c => c.Checked));
				Assert.True(rc.cAfterRecurrence.Checked);
				Assert.Equal("3", rc.tRecurrences.Text);

				// Weather has no schedule yet, so it shows on demand.
				Service(f, "Weather");
				// The editor is expected to swap schedulecontrol for a DemandControl when the
				// selected service has no stored schedule.
				Assert.IsType<DemandControl>(FormDriver.Field<ScheduleControl>(f, "schedulecontrol"));
				FormDriver.Handler(f, "BOKClick");
			});

			// Schedules is joined to Services on ScheduleID, and the stored text for Weather must
			// parse back into a Demand.
			Assert.IsType<Demand>(ScheduleBase.Create((string)Run.Sql("SELECT Schedule FROM Schedules JOIN Services USING (ScheduleID) WHERE ServiceName = 'Weather'")));
		}

		[Fact]
		public void DaysOutside1To31AndAWeekWithoutDaysAreRefusedAMonthPickedByKeyIsSaved()
		{
			// No service is picked here and the result is read from News below, so this relies on
			// News being the editor's first selection.
			Edit(f =>
			{
				RecurringControl rc = Recurring(f);
				FormDriver.Field<RadioButton>(rc, "cYearly").Checked = true;
				// A value above 31 and zero both get the same range message.
				foreach (string day in new[] { "45", "0" })
				{
					FormDriver.Field<YearlyControl>(rc, "baserecurring").tDayNumber.Text = day;
					Assert.Equal(new[] { "Day of the month value must be from 1 to 31" }, FormDriver.Messages(() => FormDriver.Handler(f, "BOKClick"), DialogResult.OK));
				}

				FormDriver.Field<RadioButton>(rc, "cMonthly").Checked = true;
				FormDriver.Field<MonthlyControl>(rc, "baserecurring").tDayNumber.Text = "0";
				// The monthly control reports zero as missing instead of out of range.
				Assert.Equal(new[] { "Day of the month is missing" }, FormDriver.Messages(() => FormDriver.Handler(f, "BOKClick"), DialogResult.OK));

				FormDriver.Field<RadioButton>(rc, "cWeekly").Checked = true;
				Assert.Equal(new[] { "No days have been selected" }, FormDriver.Messages(() => FormDriver.Handler(f, "BOKClick"), DialogResult.OK));
				// None means the refusals left the editor open.
				Assert.Equal(DialogResult.None, f.DialogResult);

				// The M key in the month box, as the keyboard sends it, picks March.
				FormDriver.Field<RadioButton>(rc, "cYearly").Checked = true;
				YearlyControl yc = FormDriver.Field<YearlyControl>(rc, "baserecurring");
				yc.tDayNumber.Text = "12";
				// The key reaches the combo box through its protected WndProc, invoked by
				// reflection with a message built on the box's handle, instead of the selection
				// being set directly.
				typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(yc.cMonth, new object[] { Message.Create(yc.cMonth.Handle, 0x0102, (IntPtr)'M', IntPtr.Zero) });
				FormDriver.Handler(f, "BOKClick");
			});

			Recurring saved = (Recurring)ScheduleBase.Create((string)Run.Sql("SELECT Schedule FROM Schedules JOIN Services USING (ScheduleID) WHERE ServiceName = 'News'"));
			// Month numbers start at 1, so March is 3.
			Assert.Equal(3, ((Recurring.Yearly)saved.Recurrence).MonthNumber);
		}

		/// <summary>
		/// Opens the editor from the main window and hands it to answer.
		/// </summary>
		private static void Edit(Action<ScheduleEditorForm> answer)
		{
			// Sets up the run, as the first use of Run does.
			Assert.True(Directory.Exists(Run.Folder));
			// Each call gets its own main window, closed and disposed in the finally block even
			// when the answer fails.
			MainForm main = new MainForm();
			main.Show();
			try
			{
				FormDriver.WithDialogs(() => FormDriver.Handler(main, "SchedulesClick"), f =>
				{
					if (f is ScheduleEditorForm)
						answer((ScheduleEditorForm)f);
				});
			}
			finally
			{
				main.Close();
				main.Dispose();
				Framework.Remove(Framework.DataSets.FindByName("clientdisplay"));
			}
		}

		/// <summary>
		/// Checks Recurring; gives the control that hosts it.
		/// </summary>
		private static RecurringControl Recurring(Form f)
		{
			// Field casts schedulecontrol to RecurringControl, which only works once checking
			// cRecurring has swapped that control in.
			FormDriver.Field<RadioButton>(f, "cRecurring").Checked = true;
			return FormDriver.Field<RecurringControl>(f, "schedulecontrol");
		}

		private static void Service(Form f, string name)
		{
			ComboBox services = FormDriver.Field<ComboBox>(f, "cService");
			services.SelectedItem = services.Items.Cast<object>().Single(s => s.ToString() == name);
		}
	}
}
