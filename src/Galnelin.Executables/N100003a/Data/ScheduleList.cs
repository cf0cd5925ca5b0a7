/*
 * Loads every Schedules row, since the criteria are null, as Item rows that pair a ScheduleID with
 * its stored schedule text. Nothing here parses that text.
 */
using Galnelin.Frameworks.N400005.Attributes;
using Galnelin.Interfaces.N200015;

namespace Galnelin.Executables.N100003a.Data
{
	/// <summary>
	/// Every stored schedule, as the text of ScheduleBase.Serialize.
	/// </summary>
	internal class ScheduleList : TypedTable
	{
		internal class Item : TypedRow
		{
			private string schedule;

			[Constructor(0)]
			internal Item(int scheduleid, string schedule) : base(scheduleid)
			{
				this.schedule = schedule;
			}

			/// <summary>
			/// The reflective field look-up needs this property, named as the key column.
			/// </summary>
			internal int ScheduleID { get { return this.ID; } }
			internal string Schedule { get { return this.schedule; } }
		}

		internal ScheduleList() : base("Schedules", typeof(Item), new DataField[] {
			new DataField("ScheduleID", typeof(int), true),
			new DataField("Schedule", typeof(string), false) }, null)
		{
		}
	}
}
