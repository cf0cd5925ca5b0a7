using System;

using Galnelin.Frameworks.N400005.Attributes;
using Galnelin.Interfaces.N200015;

namespace Galnelin.Executables.N10010.Database.Edit.Schedules
{
	/// <summary>
	/// Every service, for the schedule editor to point at its schedule.
	/// </summary>
	internal class ServiceList : TypedTable
	{
		internal ServiceList()
		{
			Edits_Allowed = true;
		}

		protected override Type GetMemberType()
		{
			return typeof(Service);
		}

		public override string DbObject()
		{
			return "Services";
		}

		public override DataField[] Fields()
		{
			return new DataField[] {
				new DataField("ServiceID", typeof(int), true),
				new DataField("ServiceName", typeof(string), false),
				new DataField("ScheduleID", typeof(int), false) };
		}

		internal class Service : TypedRow
		{
			private string servicename;
			private int scheduleid;

			[Constructor(0)]
			internal Service(int serviceid, string servicename, int scheduleid)
			{
				id = serviceid;
				this.servicename = servicename;
				this.scheduleid = scheduleid;
			}

			internal int ServiceID { get { return id; } }
			internal string ServiceName { get { return servicename; } }
			/// <summary>
			/// 0 while the service has no schedule.
			/// </summary>
			internal int ScheduleID { get { return scheduleid; } set { Set(ref scheduleid, value); } }

			/// <summary>
			/// The name, as the service list shows it.
			/// </summary>
			public override string ToString()
			{
				return servicename;
			}
		}
	}

	/// <summary>
	/// Every stored schedule, as the text of ScheduleBase.Serialize.
	/// </summary>
	internal class ScheduleList : TypedTable
	{
		internal ScheduleList()
		{
			Additions_Allowed = true;
			Edits_Allowed = true;
		}

		protected override Type GetMemberType()
		{
			return typeof(ScheduleItem);
		}

		public override string DbObject()
		{
			return "Schedules";
		}

		public override DataField[] Fields()
		{
			return new DataField[] {
				new DataField("ScheduleID", typeof(int), true),
				new DataField("Schedule", typeof(string), false) };
		}

		/// <summary>
		/// The schedule with this id, or null.
		/// </summary>
		internal ScheduleItem FindByID(int scheduleid)
		{
			foreach (ScheduleItem schedule in Rows)
			{
				if (schedule.ScheduleID == scheduleid)
					return schedule;
			}
			return null;
		}

		/// <summary>
		/// An empty schedule with a temporary id; it is stored once added and saved.
		/// </summary>
		internal ScheduleItem NewSchedule()
		{
			return new ScheduleItem(NewRowID, string.Empty);
		}

		internal class ScheduleItem : TypedRow
		{
			private string schedule;

			[Constructor(0)]
			internal ScheduleItem(int scheduleid, string schedule)
			{
				id = scheduleid;
				this.schedule = schedule;
			}

			internal int ScheduleID { get { return id; } }
			internal string Schedule { get { return schedule; } set { Set(ref schedule, value); } }
		}
	}
}
