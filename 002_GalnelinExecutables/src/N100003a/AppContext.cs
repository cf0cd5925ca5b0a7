using System;
using System.Windows.Forms;
using Galnelin.Frameworks.N400005.Data;
using Galnelin.Interfaces.N200016;
using Galnelin.Miscellaneous.N490003;
using Galnelin.Executables.N100003a.Collections;
using Galnelin.Executables.N100003a.Data;
using Galnelin.Executables.N100003a.Delegates;
using Galnelin.Executables.N100003a.Processing;
using Galnelin.Executables.N100003a.Remoting;

namespace Galnelin.Executables.N100003a
{
	/// <summary>
	/// The running Courier: the timer raises due alarms, the queue turns each into delivery records
	/// and sends what is unsent. It has no window and runs until ExitThread.
	/// </summary>
	internal class AppContext : ApplicationContext
	{
		/// <summary>
		/// Answers the remote calls that RemoteCall receives.
		/// </summary>
		internal static ProcessMessageHandler MessageProcess;

		private AlarmQueue queue;
		private AlarmTimer timer;

		internal AppContext()
		{
			Framework.Create();
			Resources.Settings = new SettingsManager();
			Resources.Settings.Load();
			Resources.dProvider = new DataProvider();
			new RemoteRegistration().RegisterChannels();

			this.queue = new AlarmQueue();
			this.queue.AlarmEvent += new AlarmEventHandler(this.ProcessAlarm);
			this.timer = new AlarmTimer();
			this.timer.AlarmEvent += delegate(AlarmEventArgs e) { this.queue.EnterQueue(e.Alarm); };
			// At the reset time what fell due before it has fired already.
			this.timer.MidnightEvent += delegate { this.Requery(DateTime.Now); };
			this.Requery(DateTime.Today);
			this.timer.Enabled = true;
		}

		/// <summary>
		/// Runs on the queue's thread, one alarm at a time.
		/// </summary>
		private void ProcessAlarm(AlarmEventArgs e)
		{
			AlarmProcessor processor = new AlarmProcessor();
			switch (e.Alarm.Type)
			{
				case AlarmType.Appointment:
					processor.CreateAppointmentRecords(e.Alarm.ObjectID);
					break;
				case AlarmType.Schedule:
					processor.CreateScheduleRecords(e.Alarm.ObjectID);
					break;
				default:
					processor.CreateServiceRecords(e.Alarm.ObjectID);
					break;
			}
			processor.Save();
			new MailProcessor().Send();
			this.timer.Clean();
		}

		/// <summary>
		/// Fills the timer with the alarms due from the given time to midnight, when the timer's next
		/// reset falls: appointments, and one run of each schedule that runs today. Recurring
		/// schedules give days without a time; they run at the reset time.
		/// </summary>
		private void Requery(DateTime from)
		{
			// Ticks overlap when a requery outlasts one.
			lock (this.timer)
			{
				DateTime end = DateTime.Today.AddDays(1);
				DateTime reset = DateTime.Today.Add(Convert.ToDateTime(Resources.Settings.FindNode("props", "resettime", false).Value).TimeOfDay);
				ReadOnlyAppointment appointments = new ReadOnlyAppointment();
				ScheduleList schedules = new ScheduleList();
				Galnelin.Frameworks.N400005.Data.DataSet data = Framework.CreateDataSet("requery", Resources.dProvider, ResidencyType.Visitor);
				appointments.AddToDataSet(data);
				schedules.AddToDataSet(data);
				data.Load();

				this.timer.Clear();
				foreach (ReadOnlyAppointment.Appointment appointment in appointments.Rows)
				{
					if (appointment.DueTime >= from && appointment.DueTime < end)
						this.timer.Add(new Alarm(appointment.AppointmentID, AlarmType.Appointment, appointment.DueTime));
				}
				foreach (ScheduleList.Item item in schedules.Rows)
				{
					ScheduleBase schedule = ScheduleBase.Create(item.Schedule);
					DateTime[] today = Array.FindAll(schedule.NextDates(), delegate(DateTime d) { return d.Date == DateTime.Today; });
					if (today.Length == 0)
						continue;
					DateTime due = (schedule is Recurring) ? reset : today[0];
					if (due >= from)
						this.timer.Add(new Alarm(item.ScheduleID, AlarmType.Schedule, due));
				}
			}
		}

		/// <summary>
		/// Stops the queue and the timer and keeps the settings the forms changed.
		/// </summary>
		protected override void ExitThreadCore()
		{
			this.queue.Dispose();
			this.timer.Dispose();
			Resources.Settings.Save();
			base.ExitThreadCore();
		}
	}
}
