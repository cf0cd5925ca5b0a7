/*
 * Turns appointments, schedules and services into delivery records held in one shared dataset.
 * Each public Create method raises the processing event with true, loads its source table, adds
 * records through InsertRecord, then raises the event with false. LoadTable creates the dataset on
 * first use and InsertRecord adds its single RecordInserter table on first use, so records from
 * several calls collect in one table until Save writes them and removes the dataset.
 */
using Galnelin.Frameworks.N400005.Data;
using Galnelin.Executables.N100003a.Data;
using Galnelin.Executables.N100003a.Delegates;


namespace Galnelin.Executables.N100003a.Processing
{
	using System;

	/// <summary>
	/// Builds outgoing delivery records into one dataset, shared by every load until Save removes
	/// it.
	/// </summary>
	internal class AlarmProcessor
	{
		#region Constants
		private const string DATASETNAME = "processing";
		#endregion
		
		#region Fields
		private Galnelin.Frameworks.N400005.Data.DataSet data;
		private RecordInserter inserter;
		private bool processing;
		#endregion

		internal event ProcessingEventHandler ProcessingEvent;

		/// <summary>
		/// The flag is stored before handlers run, so a handler that reads Processing already sees
		/// the new value.
		/// </summary>
		private void OnProcessingEvent(ProcessingEventArgs e)
		{
			this.processing = e.Value;
			if (this.ProcessingEvent != null)
			{
				this.ProcessingEvent(e);
			}
		}

		internal AlarmProcessor()
		{
		}

		internal bool Processing
		{
			get { return this.processing; }
		}

		/// <summary>
		/// Relies on data being set, which holds because every caller loads a table first; the
		/// inserter is added to the dataset only once.
		/// </summary>
		private void InsertRecord(Constants.PriorityType priority, string trackno, int addressid, int refid, bool isschedule)
		{
			if (this.inserter == null)
			{
				this.inserter = new RecordInserter();
				this.data.Tables.Add(this.inserter);
			}
			this.inserter.InsertRecord(priority, trackno, addressid, refid, isschedule);
		}

		/// <summary>
		/// Each loaded table stays in the dataset, so tables from earlier calls in the batch remain
		/// alongside it.
		/// </summary>
		private void LoadTable(Frameworks.N400005.Data.DataTable table)
		{
			if (this.data == null)
				this.data = Framework.CreateDataSet(AlarmProcessor.DATASETNAME, Resources.dProvider, ResidencyType.Resident);
			this.data.Tables.Add(table);
			this.data.Load(table);
		}

		private void CreateServiceRecords(ServiceInfo.Service[] services)
		{
			foreach (ServiceInfo.Service service in services)
			{
				// Only group services yield records: one per active client with a nonzero address,
				// referencing the service ID and flagged as schedule, with a prefixed tracking
				// number only when the service tracks.
				if (service.RecordingType == Constants.RecordingType.Group)
				{
					// Each group service loads a client table of its own.
					ClientInfo cclientinfo = new ClientInfo(service.ServiceID);
					this.LoadTable(cclientinfo);
					foreach (ClientInfo.Client client in cclientinfo.Rows)
					{
						if ((client.Status == Constants.ClientStatus.Active) && (client.AddressID != 0))
							this.InsertRecord(client.Priority, ((service.Tracking)?TrackingGenerator.GenerateTrackingNumber(service.TrackingPrefix):string.Empty), client.AddressID, service.ServiceID, true);
					}
				}
			}
		}

		internal void CreateAppointmentRecords(int appointmentid)
		{
			this.OnProcessingEvent(new ProcessingEventArgs(true));
			ReadOnlyAppointment appointment = new ReadOnlyAppointment(appointmentid);
			this.LoadTable(appointment);
			// Only the first appointment row is used; with no rows or a zero address no record is
			// added, but both events are still raised.
			if (appointment.Rows.Count > 0)
			{
				ReadOnlyAppointment.Appointment apmt = (ReadOnlyAppointment.Appointment)appointment.Rows[0];
				if (apmt.AddressID != 0)
					this.InsertRecord(Constants.PriorityType.High, ((apmt.Tracking)?TrackingGenerator.GenerateTrackingNumber():string.Empty), apmt.AddressID, apmt.AppointmentID, false);
			}
			this.OnProcessingEvent(new ProcessingEventArgs(false));
		}

		internal void CreateScheduleRecords(int scheduleid)
		{
			this.OnProcessingEvent(new ProcessingEventArgs(true));
			ServiceInfo serviceinfo = new ServiceInfo(ServiceInfo.FilterMode.Schedule, new int[] { scheduleid });
			this.LoadTable(serviceinfo);
			if (serviceinfo.Rows.Count > 0)
				this.CreateServiceRecords(Array.ConvertAll<Frameworks.N400005.Data.DataRow, ServiceInfo.Service>(serviceinfo.Rows.ToArray(), delegate(Frameworks.N400005.Data.DataRow r) { return (ServiceInfo.Service)r; }));
			this.OnProcessingEvent(new ProcessingEventArgs(false));
		}

		internal void CreateServiceRecords(int serviceid)
		{
			this.OnProcessingEvent(new ProcessingEventArgs(true));
			ServiceInfo serviceinfo = new ServiceInfo(ServiceInfo.FilterMode.Service, new int[] { serviceid });
			this.LoadTable(serviceinfo);
			if (serviceinfo.Rows.Count != 0)
				this.CreateServiceRecords(Array.ConvertAll<Frameworks.N400005.Data.DataRow, ServiceInfo.Service>(serviceinfo.Rows.ToArray(), delegate(Frameworks.N400005.Data.DataRow r) { return (ServiceInfo.Service)r; }));
			this.OnProcessingEvent(new ProcessingEventArgs(false));
		}

		internal void Save()
		{
			// Writes only when at least one record was inserted, yet the dataset is removed
			// whenever it exists.
			if ((this.inserter != null) && (this.inserter.Rows.Count > 0) && (this.data != null))
				this.data.Save(this.inserter);
			if (this.data != null)
				Framework.Remove(this.data);
		}
	}
}
