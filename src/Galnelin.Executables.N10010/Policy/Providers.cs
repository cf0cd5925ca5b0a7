/*
 * Holds two policy classes over data tables in the base class's data set. Providers wraps the
 * provider table and keeps a shared sorted array that Save resets. Recordings gathers recording
 * requests and, on Save, looks up each one's address from client services. It drops those with no
 * address or already matched by validator rows, then saves the rest. Both use private constructors
 * that add their table, so callers go through Create, which loads only after every table is in
 * place.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SD=System.Drawing;

namespace Galnelin.Executables.N10010.Policy
{
	using Galnelin.Frameworks.N400005.Data;
	using Galnelin.Frameworks.N400005.Configuration;
	using Galnelin.Executables.N10010.Database.Edit.EMail;
	using Galnelin.Executables.N10010.Database.Edit.Providers;

    internal class Providers : BasePolicy
    {
        #region class fields

		/// <summary>
		/// Added to the inherited data set in the constructor; every member below reads or edits
		/// this table.
		/// </summary>
		ProviderList providers;

		#endregion
		
		#region class properties

        #endregion

        #region constructor / destructor

        Providers()
		{
            providers = new ProviderList();

            data.Tables.Add(providers);
		}

		#endregion

		#region delegates / events


		#endregion
		
		#region class methods
		
		internal static Providers Create()
		{
			Providers p = new Providers();
			p.data.Load();
			return p;
		}
		
		/// <summary>
		/// Extra tables join the same data set before Load, so one Load fills them all; null means
		/// no extra tables.
		/// </summary>
		internal static Providers Create(DataTable[] additional_tables)
		{
			Providers p = new Providers();

			if (additional_tables != null) { p.data.Tables.AddRange(additional_tables); }
			p.data.Load();
			return p;
		}

        protected override string DataSetName { get { return "providerdata"; } }

        /// <summary>
        /// Shared by all instances; filled on the first StaticProviders call and set back to null
        /// by any instance's Save.
        /// </summary>
        static ProviderList.Provider[] ro_providers;

        /// <summary>
        /// Builds a throwaway instance, takes its sorted rows and closes it. Later calls return
        /// that same array until a Save clears the cache.
        /// </summary>
        internal static ProviderList.Provider[] StaticProviders()
		{
			if (ro_providers == null)
			{
				Providers p = Create();
				ro_providers = p.GetProviders(true);
				p.Close();
			}
			
			return ro_providers;
		}

		internal override void Save()
		{
			// Cleared before saving so the next StaticProviders call reloads and sees the saved
			// changes.
			ro_providers = null;
			base.Save();
		}
		
		internal ProviderList.Provider[] GetProviders(bool sort)
		{
			DataRow[] a = null;
			// The sorted branch keeps only unchanged, added and modified rows. The unsorted branch
			// takes the rows collection with no row-state filter, in table order.
			if (sort)
			{
			    DataView view = new DataView(providers, DataRowState.Unchanged | DataRowState.Added | DataRowState.Modified);
			    view.Sort();
			    a = view.Rows;
			}
			else
			{
                a = providers.Rows.ToArray();
			}
			return Array.ConvertAll<DataRow, ProviderList.Provider>(
			    a, r => (ProviderList.Provider)r);
		}

		internal ProviderList.Provider GetProvider(int providerid)
		{
		    return providers.FindByID(providerid);
		}

        internal ProviderList.Provider NewProvider()
		{
			return providers.NewProvider();
		}
		
		/// <summary>
		/// Returns the new row so the caller can keep working with the entry it just added.
		/// </summary>
		internal ProviderList.Provider AddProvider(
		    string providername, string extension)
		{
			ProviderList.Provider p = providers.NewProvider();
			p.ProviderName = providername;
			p.Extension = extension;
			AddProvider(p);
			return p;
		}
						
		internal void AddProvider(ProviderList.Provider provider)
		{
            providers.Add(provider);
		}

		internal void RemoveProvider(int providerid)
		{
            // Loads every email address tied to this provider into its own resident data set and
            // sets their ProviderID to 0. The provider row is then marked deleted in this table.
            EmailAddresses provideremails = new EmailAddresses();
            provideremails.FilterMode = EmailAddresses.FilterField.ProviderID;
            provideremails.Filter = new int[] { providerid };

            DataSet removeemails = Framework.CreateDataSet(
                "provideremails", Properties.DataProvider, ResidencyType.Resident);
            removeemails.Tables.Add(provideremails);
            removeemails.Load();

            foreach(EmailAddresses.EmailAddress email in provideremails.Rows)
            {
                email.ProviderID = 0;
            }

            ProviderList.Provider p = providers.FindByID(providerid);
            p.Delete();
		}
    }
	
	#endregion

    #region class Recordings

    /// <summary>
    /// Recording requests keyed by service, client and priority, checked against client services
    /// and validator rows before being saved.
    /// </summary>
    internal class Recordings : BasePolicy
    {
        #region class fields

        Database.Edit.Recording.Recorder recordings;

        #endregion

        #region class properties

        #endregion

        #region constructor / destructor

        Recordings()
        {
            recordings = new Database.Edit.Recording.Recorder();

            data.Tables.Add(recordings);
        }

        #endregion

        #region delegates / events


        #endregion

        #region class methods

        internal static Recordings Create(DataTable[] additional_tables)
        {
            Recordings r = new Recordings();

            if (additional_tables != null)
             { r.data.Tables.AddRange(additional_tables); }

            r.data.Load();
            return r;
        }

        protected override string DataSetName { get { return "recordingdata"; } }

        /// <summary>
        /// Binds serviceid to addressid and stores the records to the recording system 
        /// </summary>
        internal override void Save()
        {
            // With no rows there is nothing to resolve, so no lookup data set is built.
            if (Count == 0) { return; }

            // Distinct client ids for the lookup filter; for records with clients 5, 5 and 7 the
            // list is [5, 7].
            List<int> clientids = new List<int>();
            foreach (Database.Edit.Recording.Recorder.Record record in recordings.Rows)
            {
                if (clientids.Contains(record.ClientID)) { continue; }
                clientids.Add(record.ClientID);
            }


            List<int> serviceids = new List<int>();
            foreach (Database.Edit.Recording.Recorder.Record record in recordings.Rows)
            {
                if (serviceids.Contains(record.ServiceID)) { continue; }
                serviceids.Add(record.ServiceID);
            }

            // Transient set used only for the two lookups below; it is removed from the framework
            // once the validator is loaded.
            DataSet ds = Framework.CreateDataSet(
                "recorderemails", Properties.DataProvider, ResidencyType.Transient);

            Database.Readonly.Service.MiniClientServices miniclientservices = new Database.Readonly.Service.MiniClientServices();
            miniclientservices.FilterMode = Database.Readonly.Service.MiniClientServices.FilterField.ClientID;
            miniclientservices.Filter = clientids.ToArray();
            ds.Tables.Add(miniclientservices);
            ds.Load();

            // Addresses of all loaded client services, duplicates kept, passed on to the
            // validator.
            List<int> addressids = new List<int>();
            foreach (Database.Readonly.Service.MiniClientServices.ClientService clientservice in miniclientservices.Rows)
            {
                addressids.Add(clientservice.AddressID);
            }

            Database.Readonly.Service.MiniClientServices.ClientService cs = null;
            // Each record takes the address of the client service with its client and service. For
            // a record with client 5 and service 2, when client 5 only has services 3 and 4 the
            // address becomes 0.
            foreach (Database.Edit.Recording.Recorder.Record record in recordings.Rows)
            {
                cs = Array.Find<Database.Readonly.Service.MiniClientServices.ClientService>(
                    Array.ConvertAll<DataRow, Database.Readonly.Service.MiniClientServices.ClientService>(
                    miniclientservices.Rows.ToArray(),
                    r => (Database.Readonly.Service.MiniClientServices.ClientService)r),
                    s => s.ClientID == record.ClientID && s.ServiceID == record.ServiceID);

                record.AddressID = cs == null ? 0 : cs.AddressID;
            }

            // The second Load on the same set fills this table, now that it has been added.
            Database.Readonly.Records.RecordingValidator validator = new Database.Readonly.Records.RecordingValidator(serviceids.ToArray(), addressids.ToArray());

            ds.Tables.Add(validator);
            ds.Load();

            Framework.Remove(ds);

            List<Database.Edit.Recording.Recorder.Record> removelist = 
                new List<Database.Edit.Recording.Recorder.Record>();
            // A record is dropped when it has no address, or when a validator row has the same
            // address, service and priority. The Contains check keeps each record in the list
            // once.
            foreach (Database.Edit.Recording.Recorder.Record record in recordings.Rows)
            {
                if (record.AddressID == 0) { removelist.Add(record); continue; }
                foreach (Database.Readonly.Records.RecordingValidator.Record rvrecord in validator.Rows)
                {
                    if ((record.AddressID == rvrecord.AddressID)
                        & (record.ServiceID == rvrecord.ServiceID)
                        & (record.Priority == rvrecord.Priority)
						&& !removelist.Contains(record))
                    {
                        removelist.Add(record);
                    }
                }
            }

            // Deleting happens after the scan so the rows collection is not changed while it is
            // being enumerated.
            Database.Edit.Recording.Recorder.Record trecord = null;
            for (int i = 0; i < removelist.Count; i++)
            {
                trecord = removelist[i];
                trecord.Delete();
            }

            // Count is checked again after deletion; when it reaches 0 the base save is skipped.
            if (Count == 0) { return; }

            base.Save();
        }

       internal int Count { get { return recordings.Rows.Count; } }

        /// <summary>
        /// Priority is stored as its int value.
        /// </summary>
        void AddRecord(int serviceid, PriorityType priority, int clientid)
        {
            Database.Edit.Recording.Recorder.Record r = recordings.NewRecording(serviceid, (int)priority, clientid);
            recordings.Add(r);
        }

		internal void Clear()
		{
			recordings.Rows.Clear();
		}
		
        /// <summary>
        /// Keeps only records for other services, clears the table and adds them back. For records
        /// with services 1, 2 and 1, Clear(1) leaves just the record with service 2.
        /// </summary>
        internal void Clear(int serviceid)
		{
			Database.Edit.Recording.Recorder.Record[] records = GetRecords();
            System.Collections.ArrayList kept = new System.Collections.ArrayList();
            kept.AddRange(Array.FindAll<Database.Edit.Recording.Recorder.Record>(records,
                o => o.ServiceID != serviceid));
			Clear();
			foreach(Database.Edit.Recording.Recorder.Record record in kept)
			{
				recordings.Add(record);
			}
        }

        /// <summary>
        /// Duplicates are judged by service and client only, so priority is ignored. Adding service
        /// 3 for client 8 twice returns true, then false, and the first priority stays.
        /// </summary>
        internal bool AddRecording(int serviceid, PriorityType priority, int clientid)
        {
            Database.Edit.Recording.Recorder.Record record = Array.Find<Database.Edit.Recording.Recorder.Record>(
                Array.ConvertAll<DataRow, Database.Edit.Recording.Recorder.Record>(recordings.Rows.ToArray(),
                r => (Database.Edit.Recording.Recorder.Record)r),
                o => o.ServiceID == serviceid && o.ClientID == clientid);

            if (record == null)
            {
                AddRecord(serviceid, priority, clientid);
                return true;
            }

            return false;
        }

		internal void RemoveRecord(int recordid)
		{
			Database.Edit.Recording.Recorder.Record r = recordings.FindByID(recordid);
			r.Delete();
		}

		internal void RemoveRecords(int[] recordids)
		{
			Database.Edit.Recording.Recorder.Record r = null;
			// Walks from the last index down, so a row that Delete takes out of the collection
			// doesn't shift rows still to be visited.
			for (int i = this.recordings.Rows.Count - 1; i >= 0; i--)
            {
                r = (Database.Edit.Recording.Recorder.Record)this.recordings.Rows[i];
                if (Array.IndexOf<int>(recordids, r.RecordID) > -1)
                {
                    r.Delete();
                }
            }
		}

        internal Database.Edit.Recording.Recorder.Record GetRecord(int recordid)
        {
            return recordings.FindByID(recordid);
        }

        /// <summary>
        /// Returns a snapshot array of typed rows; later changes to the table do not change its
        /// length.
        /// </summary>
        internal Database.Edit.Recording.Recorder.Record[] GetRecords()
        {
            return Array.ConvertAll<DataRow, Database.Edit.Recording.Recorder.Record>(
                recordings.Rows.ToArray(), r => (Database.Edit.Recording.Recorder.Record)r);
        }

        #endregion
    }

    #endregion
}
