/*
 * Holds one alarm: its id, type and due time are fixed at construction and exposed read-only
 * through IAlarm, while the enabled flag and priority stay writable.
 */
using System;
using System.Xml.Serialization;
using Galnelin.Frameworks.N400005.Logging;
using Galnelin.Frameworks.N400005.Diagnostics;

namespace Galnelin.Executables.N100003.Processing
{
	internal class Alarm : Interfaces.N200016.IAlarm
	{
		private int id;
		private Interfaces.N200016.AlarmType type;
		private DateTime due;
		private bool enabled;
		private Constants.PriorityType priority;

		internal Alarm(int id, Galnelin.Interfaces.N200016.AlarmType type, DateTime duetime)
		{
			this.id = id;
			this.type = type;
			this.due = duetime;
			// Every new alarm starts enabled.
			enabled = true;
		}
		/// <summary>
		/// The constructor never sets priority, so it keeps the enum's default value until
		/// assigned; it is internal and not part of IAlarm.
		/// </summary>
		internal Constants.PriorityType Priority
		{
			get
			{
				return priority;
			}
			set
			{
				priority = value;
			}
		}

		#region Interfaces.N200016.IAlarm Members

		public int ObjectID
		{
			get
			{
				return id;
			}
		}
		public Interfaces.N200016.AlarmType Type
		{
			get
			{
				return type;
			}
		}
		public DateTime DueTime
		{
			get
			{
				return due;
			}
		}
		public bool Enabled
		{
			get
			{
				return enabled;
			}
			set
			{
				enabled = value;
			}
		}
		#endregion
	}
}
