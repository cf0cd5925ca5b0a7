/*
 * Loads the Records rows with Status 0 as typed Record rows. DateSent, Status and MessageID have
 * setters that go through TypedRow.Set, so a change marks a loaded row Modified. The other fields
 * have no setters. The constructor sets Edits_Allowed, and FindRecord picks out one loaded row by
 * its key.
 */
using System;
using Galnelin.Frameworks.N400005.Attributes;
using Galnelin.Frameworks.N400005.Data;
using Galnelin.Interfaces.N200015;

namespace Galnelin.Executables.N100003a.Data
{
	/// <summary>
	/// The delivery records not yet sent (Status 0); sending marks them sent.
	/// </summary>
	internal class RecordList : TypedTable
	{
		internal class Record : TypedRow
		{
			private int priority;
			private string trackingno;
			private int addressid;
			private int referenceid;
			private bool isschedule;
			private DateTime datesent;
			private bool status;
			private string messageid;

			[Constructor(0)]
			internal Record(int recordid, int priority, string trackingno, int addressid, int referenceid, bool isschedule, DateTime datesent, bool status, string messageid) : base(recordid)
			{
				this.priority = priority;
				this.trackingno = trackingno;
				this.addressid = addressid;
				this.referenceid = referenceid;
				this.isschedule = isschedule;
				this.datesent = datesent;
				this.status = status;
				this.messageid = messageid;
			}

			/// <summary>
			/// TypedTable.GetFieldValue looks the key up by the field name RecordID, which this
			/// property provides.
			/// </summary>
			internal int RecordID { get { return this.ID; } }
			internal int Priority { get { return this.priority; } }
			internal string TrackingNo { get { return this.trackingno; } }
			internal int AddressID { get { return this.addressid; } }
			internal int ReferenceID { get { return this.referenceid; } }
			internal bool IsSchedule { get { return this.isschedule; } }

			internal DateTime DateSent
			{
				get { return this.datesent; }
				set { this.Set(ref this.datesent, value); }
			}

			/// <summary>
			/// True once sent.
			/// </summary>
			internal bool Status
			{
				get { return this.status; }
				// When the changing event cancels, Set returns without storing, and the row keeps
				// its old value.
				set { this.Set(ref this.status, value); }
			}

			internal string MessageID
			{
				get { return this.messageid; }
				set { this.Set(ref this.messageid, value); }
			}
		}

		/// <summary>
		/// Status is loaded as a bool but filtered as the integer 0, so only unsent records load.
		/// </summary>
		internal RecordList() : base("Records", typeof(Record), new DataField[] {
			new DataField("RecordID", typeof(int), true),
			new DataField("Priority", typeof(int), false),
			new DataField("TrackingNo", typeof(string), false),
			new DataField("AddressID", typeof(int), false),
			new DataField("ReferenceID", typeof(int), false),
			new DataField("IsSchedule", typeof(bool), false),
			new DataField("DateSent", typeof(DateTime), false),
			new DataField("Status", typeof(bool), false),
			new DataField("MessageID", typeof(string), false) },
			new DataCriteria[] { new DataCriteria("Status", typeof(int), new object[] { 0 }) })
		{
			this.Edits_Allowed = true;
		}

		internal Record FindRecord(int recordid)
		{
			// Scans the loaded rows in order and returns the first whose RecordID matches. It
			// returns null when none does, for example for a record that was already sent before
			// this table loaded.
			return (Record)Array.Find(this.Rows.ToArray(), delegate(DataRow r) { return ((Record)r).RecordID == recordid; });
		}
	}
}
