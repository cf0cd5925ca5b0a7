using System;
using Galnelin.Interfaces.N200015;

namespace Galnelin.Executables.N100003a.Data
{
	/// <summary>
	/// New delivery records for the Records table; their status, date sent and message id keep the
	/// table's defaults until they are sent.
	/// </summary>
	internal class RecordInserter : TypedTable
	{
		internal class Record : TypedRow
		{
			private int priority;
			private string trackingno;
			private int addressid;
			private int referenceid;
			private bool isschedule;

			internal Record(int recordid, int priority, string trackingno, int addressid, int referenceid, bool isschedule) : base(recordid)
			{
				this.priority = priority;
				this.trackingno = trackingno;
				this.addressid = addressid;
				this.referenceid = referenceid;
				this.isschedule = isschedule;
			}

			internal int RecordID { get { return this.ID; } }
			internal int Priority { get { return this.priority; } }
			internal string TrackingNo { get { return this.trackingno; } }
			internal int AddressID { get { return this.addressid; } }
			internal int ReferenceID { get { return this.referenceid; } }
			internal bool IsSchedule { get { return this.isschedule; } }
		}

		internal RecordInserter() : base("Records", typeof(Record), new DataField[] {
			new DataField("RecordID", typeof(int), true),
			new DataField("Priority", typeof(int), false),
			new DataField("TrackingNo", typeof(string), false),
			new DataField("AddressID", typeof(int), false),
			new DataField("ReferenceID", typeof(int), false),
			new DataField("IsSchedule", typeof(bool), false) }, null)
		{
			this.Additions_Allowed = true;
		}

		/// <summary>
		/// The reference is an appointment, or a service when isschedule is set.
		/// </summary>
		internal void InsertRecord(Constants.PriorityType priority, string trackno, int addressid, int refid, bool isschedule)
		{
			this.Add(new Record(this.NewRowID, (int)priority, trackno, addressid, refid, isschedule));
		}
	}
}
