/*
 * Holds one alarm's identity, type and due time, fixed at construction, with an Enabled flag that
 * starts true and a Priority that callers may change.
 */
using System;
using Galnelin.Interfaces.N200016;

namespace Galnelin.Executables.N100003a.Processing
{
	internal class Alarm : IAlarm
	{
		private int id;
		private AlarmType type;
		private DateTime due;
		private bool enabled;
		/// <summary>
		/// Not set by the constructor, so it stays at the enum's zero value until Priority is
		/// assigned.
		/// </summary>
		private Constants.PriorityType priority;

		internal Alarm(int id, AlarmType type, DateTime duetime)
		{
			this.id = id;
			this.type = type;
			this.due = duetime;
			this.enabled = true;
		}

		internal Constants.PriorityType Priority
		{
			get { return this.priority; }
			set { this.priority = value; }
		}

		#region IAlarm Members

		public int ObjectID
		{
			get { return this.id; }
		}

		public AlarmType Type
		{
			get { return this.type; }
		}

		public DateTime DueTime
		{
			get { return this.due; }
		}

		public bool Enabled
		{
			get { return this.enabled; }
			set { this.enabled = value; }
		}
		#endregion
	}
}
