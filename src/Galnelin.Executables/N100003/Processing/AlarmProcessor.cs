/*
 * Turns appointments and service schedules into queued records. Each internal entry point raises
 * ProcessingEvent(true), loads its source table into one shared local data set created on first
 * use, passes matching rows to a lazily created RecordInserter in that same set, then raises
 * ProcessingEvent(false). Appointment records are saved at once. Service and schedule records stay
 * in the inserter until Save writes that table and removes the data set from Framework.
 * InsertRecord depends on LoadTable having run first, because it adds to data without creating it.
 */
using System;
using Galnelin.Frameworks.N400005.Data;
using Galnelin.Executables.N100003.Data;
using static Galnelin.Executables.N100003.Data.ServiceInfo;
using Constants = Galnelin.Executables.N100003.Data.PriorityConstants;
using Delegates = Galnelin.Executables.N100003.Delegates;

namespace Galnelin.Executables.N100003.Processing
{
	/// <summary>
	/// Summary description for AlarmProcessor.
	/// </summary>
	internal class AlarmProcessor
	{
		private const string DATASETNAME = "processing";
		private DataSet data;
		private RecordInserter inserter;

		private bool processing;

		internal event Delegates.ProcessingEventHandler ProcessingEvent;
		private void OnProcessingEvent(Delegates.ProcessingEventArgs e)
		{
			// The flag is set before handlers run, so a handler that reads Processing already sees
			// the new state.
			processing=e.Value;
			if(ProcessingEvent!=null)
			{
				ProcessingEvent(e);
			}
		}

		internal AlarmProcessor()
		{
		}

		internal bool Processing
		{
			get
			{
				return processing;
			}
		}

		/// <summary>
		/// The inserter table is created once and joined to data on first use; later calls append
		/// to the same table, so records from several calls accumulate until Save.
		/// </summary>
		private void InsertRecord(Constants.PriorityType priority,string trackno,int addressid,int refid,bool isschedule)
		{
			if(inserter==null)
			{
				inserter=new RecordInserter();
				data.Tables.Add(inserter);
			}
			inserter.InsertRecord(priority,trackno,addressid,refid,isschedule);
		}

		private void LoadTable(DataTable table)
		{
			if(data==null)
			{
				// Every loader shares this one data set, so tables from successive calls sit side
				// by side in it.
				data=Framework.CreateDataSet(DATASETNAME,Resources.dProvider,ResidencyType.Local);
			}

			data.Tables.Add(table);
			data.Load(table);
		}

		/// <summary>
		/// Only services whose RecordingType is Service produce records; each such service loads a
		/// ClientInfo table of its own.
		/// </summary>
		private void CreateServiceRecords(Service[] services)
		{
			Console.WriteLine(string.Format("Creating {0} service records",services.Length));

			ClientInfo clients=null;
			foreach(Service s in services)
			{
				if(s.RecordingType==RecordingType.Service)
				{
					clients=new ClientInfo(s.ServiceID);

					LoadTable(clients);
					foreach(ClientInfo.Client c in clients.Rows)
					{
						// Clients with AddressID 0 are skipped. Each other client gets a record
						// with its own priority, the service ID as reference and isschedule true,
						// plus a tracking number built from the service prefix only when the
						// service has tracking on.
						if(c.AddressID!=0)
						{
							InsertRecord(c.Priority,s.Tracking?TrackingGenerator.GenerateTrackingNumber(s.TrackingPrefix):string.Empty,c.AddressID,s.ServiceID,true);
						}
					}
				}
			}
		}

		internal void CreateAppointmentRecords(int appointmentid)
		{
			Console.WriteLine("Creating appointment record");
			OnProcessingEvent(new Delegates.ProcessingEventArgs(true));

			Appointment appointments=new Appointment(appointmentid);
			LoadTable(appointments);

			// Only the first row is used; with no row, nothing is inserted or saved.
			if(appointments.Rows.Count>0)
			{
				Appointment.Appt ata=(Appointment.Appt)appointments.Rows[0];
                if (ata.AddressID != 0)
                {
                    // Appointment records always get High priority and isschedule false, and the
                    // tracking number, when wanted, has no prefix.
                    InsertRecord(Constants.PriorityType.High, ata.Tracking ? TrackingGenerator.GenerateTrackingNumber() : string.Empty, ata.AddressID, ata.AppointmentID, false);
                    if (ata.AutoRemove)
                    {
                        ata.Delete();
                    }
                }
                else
                {
                    ErrorLogger.LogError(string.Format("Appointment {0} does not have an address assigned", ata.AppointmentID));
                }

				// The save happens inside the row check, and the whole set is saved, so the
				// appointment deletion is written back together with any queued record.
				if(data.HasChanges)
				{
					data.Save();
				}
			}

			OnProcessingEvent(new Delegates.ProcessingEventArgs(false));
		}

		internal void CreateScheduleRecords(int scheduleid)
		{
			Console.WriteLine("Creating schedule records");
			OnProcessingEvent(new Delegates.ProcessingEventArgs(true));

			ServiceInfo si=new ServiceInfo(FilterMode.Schedule,new int[1]{scheduleid});
			LoadTable(si);
			
			if(si.Rows.Count>0)
			{
                // Rows are cast to Service so the private overload can filter them; the records it
                // queues are not saved here and wait for Save.
                CreateServiceRecords(Array.ConvertAll(si.Rows.ToArray(),r => (Service)r));
			}

			OnProcessingEvent(new Delegates.ProcessingEventArgs(false));
		}

		internal void CreateServiceRecords(int serviceid)
		{
			Console.WriteLine("Creating service records");
			OnProcessingEvent(new Delegates.ProcessingEventArgs(true));

			ServiceInfo si=new ServiceInfo(FilterMode.Service,new int[1]{serviceid});
			LoadTable(si);

			if(si.Rows.Count>0)
			{
                CreateServiceRecords(Array.ConvertAll(si.Rows.ToArray(),r => (Service)r));
			}

			OnProcessingEvent(new Delegates.ProcessingEventArgs(false));
		}
	
		internal void Save()
		{
			Console.WriteLine("Saving records");
			if(inserter!=null)
			{
				// The inserter table is written only when it holds rows, while the data set is
				// removed from Framework whether or not anything was written.
				if(inserter.Rows.Count>0 && data!=null)
				{
					data.Save(inserter);
				}
			}
			
			if(data!=null)
			{
				Framework.Remove(data);
			}
		}
	}
}
