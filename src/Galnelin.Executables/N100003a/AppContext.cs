using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using Galnelin.Frameworks.N400005.Data;
using Galnelin.Interfaces.N200016;
using Galnelin.Miscellaneous.N490003;
using Galnelin.Executables.N100003a.Collections;
using Galnelin.Executables.N100003a.Data;
using Galnelin.Executables.N100003a.Delegates;
using Galnelin.Executables.N100003a.Forms;
using Galnelin.Executables.N100003a.Processing;
using Galnelin.Executables.N100003a.Remoting;

namespace Galnelin.Executables.N100003a
{
	/// <summary>
	/// The running Courier: the timer raises due alarms, the queue turns each into delivery records
	/// and sends what is unsent. Its window is an icon in the notification area, whose menu opens
	/// the web servers, starts and stops processing and exits.
	/// </summary>
	internal class AppContext : ApplicationContext
	{
		/// <summary>
		/// Answers the remote calls that RemoteCall receives.
		/// </summary>
		internal static ProcessMessageHandler MessageProcess;

		private AlarmQueue queue;
		private AlarmTimer timer;
		private NotifyIcon icon;

		internal AppContext()
		{
			Framework.Create();
			Resources.Settings = new SettingsManager();
			Resources.Settings.Load();
			Resources.dProvider = new DataProvider();
			MessageProcess = new ProcessMessageHandler(this.ProcessMessage);
			new RemoteRegistration().RegisterChannels();

			this.queue = new AlarmQueue();
			this.queue.AlarmEvent += new AlarmEventHandler(this.ProcessAlarm);
			this.timer = new AlarmTimer();
			this.timer.AlarmEvent += delegate(AlarmEventArgs e) { this.queue.EnterQueue(e.Alarm); };
			// At the reset time what fell due before it has fired already.
			this.timer.MidnightEvent += delegate { this.Requery(DateTime.Now); };
			this.Requery(DateTime.Today);
			this.timer.Enabled = true;

			Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e) { this.ShowException(e.Exception); };
			AppDomain.CurrentDomain.UnhandledException += delegate(object sender, UnhandledExceptionEventArgs e) { this.ShowException((Exception)e.ExceptionObject); };
			this.icon = new NotifyIcon();
			this.icon.Icon = new Images().GetEmbeddedIcon("Courier.ico");
			this.icon.Text = "Courier";
			this.icon.ContextMenu = new ContextMenu(new MenuItem[] {
				new MenuItem("Web servers...", delegate { this.ShowWebServers(); }),
				new MenuItem("Start processing", delegate { this.RunState(new RunStateEventArgs(true)); }),
				new MenuItem("Stop processing", delegate { this.RunState(new RunStateEventArgs(false)); }),
				new MenuItem("Exit", delegate { this.ExitThread(); }) });
			this.icon.Visible = true;
		}

		/// <summary>
		/// Answers a remote call, on a remoting thread. Parameters and results are scalars: an
		/// alarm is its ObjectID, its type's name and its due time, one after the other; the
		/// recipients of Send are one string, the addresses separated by commas. RunState gives the
		/// run state after the change, Send what MailProcessor.Send gives; an unknown method gives
		/// no result.
		/// </summary>
		private object[] ProcessMessage(string method, object[] parameters)
		{
			switch (method)
			{
				case "Requery":
					this.Requery(DateTime.Now);
					return null;
				case "GetAlarms":
					ArrayList values = new ArrayList();
					foreach (IAlarm each in this.timer.GetAlarms())
						values.AddRange(new object[] { each.ObjectID, each.Type.ToString(), each.DueTime });
					return values.ToArray();
				case "RunState":
					this.RunState(new RunStateEventArgs((bool)parameters[0]));
					return new object[] { this.timer.Enabled };
				case "InvokeAlarm":
				case "RemoveAlarm":
					IAlarm alarm = Array.Find(this.timer.GetAlarms(), delegate(IAlarm a) { return a.ObjectID == (int)parameters[0] && a.Type.ToString() == (string)parameters[1]; });
					if (alarm == null)
						return null;
					if (method == "RemoveAlarm")
						this.timer.Remove(alarm);
					else
					{
						// Disabled as the timer does when it fires one, so that it fires once.
						alarm.Enabled = false;
						this.queue.EnterQueue(alarm);
					}
					return null;
				case "Send":
					return new object[] { new MailProcessor().Send(((string)parameters[0]).Split(','), (string)parameters[1], (string)parameters[2], (bool)parameters[3]) };
				default:
					return null;
			}
		}

		/// <summary>
		/// Starts or stops processing unless the change was cancelled. Stopping drops the timer's
		/// alarms, so starting queries them again from now on.
		/// </summary>
		private void RunState(RunStateEventArgs e)
		{
			if (e.Cancel)
				return;
			this.timer.Enabled = e.Value;
			if (e.Value)
				this.Requery(DateTime.Now);
		}

		/// <summary>
		/// The web servers dialog, then the settings it changed are saved.
		/// </summary>
		private void ShowWebServers()
		{
			using (WebServersForm form = new WebServersForm())
				form.ShowDialog();
			Resources.Settings.Save();
		}

		/// <summary>
		/// Reports an exception no one caught. On the queue's, the timer's or another thread than
		/// the window's the program ends after it.
		/// </summary>
		private void ShowException(Exception ex)
		{
			using (ExceptionForm form = new ExceptionForm())
			{
				form.Exception = ex;
				form.ShowDialog();
			}
		}

		/// <summary>
		/// Runs on the queue's thread, one alarm at a time. The framework's data sets are not
		/// shared between threads, so it takes the lock a requery on the timer's thread takes.
		/// </summary>
		private void ProcessAlarm(AlarmEventArgs e)
		{
			lock (this.timer)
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
		}

		/// <summary>
		/// Fills the timer with the alarms due from the given time to midnight, when the timer's next
		/// reset falls: appointments, and one run of each schedule that runs today. Recurring
		/// schedules give days without a time; they run at the reset time.
		/// </summary>
		private void Requery(DateTime from)
		{
			// Ticks overlap when a requery outlasts one, and the queue's thread loads data too.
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
		/// Stops the queue and the timer, takes the icon away and keeps the settings the forms
		/// changed.
		/// </summary>
		protected override void ExitThreadCore()
		{
			this.icon.Dispose();
			this.queue.Dispose();
			this.timer.Dispose();
			Resources.Settings.Save();
			base.ExitThreadCore();
		}
	}
}
