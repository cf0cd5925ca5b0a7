using System;
using System.Windows.Forms;

using Galnelin.Executables.N10010.Controls;
using Galnelin.Executables.N10010.Database.Edit.Schedules;
using Galnelin.Frameworks.N400005.Data;
using Galnelin.Miscellaneous.N490003;

namespace Galnelin.Executables.N10010.Forms
{
	/// <summary>
	/// Sets the schedule of the service chosen in the list, on demand or recurring. OK stores it in
	/// Schedules and points the service at it, where the Courier reads it.
	/// </summary>
	internal partial class ScheduleEditorForm : Form
	{
		/// <summary>
		/// A schedule control's verdict on its input: when not Valid, the Message to show and the
		/// Control to focus.
		/// </summary>
		internal class InvalidEntry
		{
			private bool valid;
			private Control control;
			private string message;

			internal InvalidEntry()
			{
			}

			internal InvalidEntry(bool valid, Control control, string message)
			{
				this.valid = valid;
				this.control = control;
				this.message = message;
			}

			internal bool Valid { get { return valid; } set { valid = value; } }
			internal Control Control { get { return control; } set { control = value; } }
			internal string Message { get { return message; } set { message = value; } }
		}

		private DataSet data;
		private ServiceList services;
		private ScheduleList schedules;
		private ScheduleControl schedulecontrol;

		internal ScheduleEditorForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

			data = Framework.CreateDataSet("scheduleeditor", Properties.DataProvider, ResidencyType.Resident);
			services = new ServiceList();
			schedules = new ScheduleList();
			data.Tables.Add(services);
			data.Tables.Add(schedules);
			data.Load();

			// Raises CDemandCheckedChanged, so a control is hosted before a schedule loads.
			cDemand.Checked = true;
			foreach (ServiceList.Service service in services.Rows)
			{
				cService.Items.Add(service);
			}
			if (cService.Items.Count > 0)
			{
				cService.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Checks the choice that hosts the schedule's kind and shows the schedule in its control.
		/// </summary>
		internal void LoadSchedule(ScheduleBase sbase)
		{
			if (sbase is Recurring)
				cRecurring.Checked = true;
			else
				cDemand.Checked = true;
			schedulecontrol.LoadSchedule(sbase);
		}

		/// <summary>
		/// Shows the chosen service's schedule; a service without one shows on demand.
		/// </summary>
		void CServiceSelectedIndexChanged(object sender, EventArgs e)
		{
			ScheduleList.ScheduleItem schedule = schedules.FindByID(((ServiceList.Service)cService.SelectedItem).ScheduleID);
			LoadSchedule(schedule == null ? new Demand() : ScheduleBase.Create(schedule.Schedule));
		}

		/// <summary>
		/// Runs whenever the choice changes: a fresh control for it, so anything typed into the
		/// other is dropped.
		/// </summary>
		void CDemandCheckedChanged(object sender, EventArgs e)
		{
			schedulecontrol = cDemand.Checked ? (ScheduleControl)new DemandControl() : new RecurringControl();
			schedulecontrol.Dock = DockStyle.Fill;
			panel1.Controls.Clear();
			panel1.Controls.Add(schedulecontrol);
		}

		/// <summary>
		/// The OK button has no DialogResult of its own, so the dialog stays open until the entry is
		/// valid. A new schedule is saved first, so the service can take the id it was given.
		/// </summary>
		void BOKClick(object sender, EventArgs e)
		{
			ServiceList.Service service = (ServiceList.Service)cService.SelectedItem;
			if (service == null)
				return;

			InvalidEntry entry = schedulecontrol.ValidateData();
			if (!entry.Valid)
			{
				MessageBox.Show(entry.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				entry.Control.Focus();
				return;
			}

			ScheduleList.ScheduleItem schedule = schedules.FindByID(service.ScheduleID);
			if (schedule == null)
			{
				schedule = schedules.NewSchedule();
				schedules.Add(schedule);
			}
			schedule.Schedule = schedulecontrol.GetSchedule().Serialize();
			data.Save();
			service.ScheduleID = schedule.ScheduleID;
			data.Save();

			DialogResult = DialogResult.OK;
		}

		void ScheduleEditorLoad(object sender, EventArgs e)
		{
			Properties.Settings.SetFormLocation(this);
		}

		void ScheduleEditorFormClosing(object sender, FormClosingEventArgs e)
		{
			Framework.Remove(data);
			Properties.Settings.StoreFormLocation(this);
		}
	}
}
