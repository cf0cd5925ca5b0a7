/*
 * Holds one trigger ID and one due time for the scheduler through ISchedule, whose DueTime returns
 * that time as a one-element array; Enabled starts false and only callers change it.
 */
using System;
using Galnelin.Miscellaneous.N490003;

namespace Galnelin.Executables.N100003.Processing
{
	/// <summary>
	/// Summary description for Schedule.
	/// </summary>
	internal class Schedule:ISchedule
	{
		private int scheduleid;
		private bool enabled=false;
		private DateTime due;

		internal Schedule(int triggerid,DateTime due)
		{
			scheduleid=triggerid;

			this.due=due;
		}

		internal int TriggerID
		{
			get
			{
				return scheduleid;
			}
		}

		internal bool Enabled
		{
			get
			{
				return enabled;
			}
			set
			{
				enabled=value;
			}
		}

		internal DateTime DueTime
		{
			get
			{
				return due;
			}
		}

		DateTime[] ISchedule.DueTime
		{
			get
			{
				return new DateTime[1]{due};
			}
		}
	}
}
