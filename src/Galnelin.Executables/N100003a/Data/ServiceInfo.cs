/*
 * Loads Services rows as typed Service rows, filtered on ScheduleID or ServiceID as the FilterMode
 * chooses. The mode changes only the criteria column; the fields read stay the same. Each row
 * carries the recording type, the tracking flag and the prefix for tracking numbers.
 */
using System;
using Galnelin.Frameworks.N400005.Attributes;
using Galnelin.Interfaces.N200015;

namespace Galnelin.Executables.N100003a.Data
{
	/// <summary>
	/// The services with the given ids, or the services run by the schedules with the given ids.
	/// </summary>
	internal class ServiceInfo : TypedTable
	{
		internal enum FilterMode { Schedule, Service }

		internal class Service : TypedRow
		{
			private Constants.RecordingType recordingtype;
			private bool tracking;
			private string trackingprefix;

			[Constructor(0)]
			internal Service(int serviceid, int recordingtype, bool tracking, string trackingprefix) : base(serviceid)
			{
				// The stored 0 becomes Group and 1 becomes Record. Other numbers still cast, but
				// to enum values with no name.
				this.recordingtype = (Constants.RecordingType)recordingtype;
				this.tracking = tracking;
				this.trackingprefix = trackingprefix;
			}

			internal int ServiceID { get { return this.ID; } }
			internal Constants.RecordingType RecordingType { get { return this.recordingtype; } }
			internal bool Tracking { get { return this.tracking; } }
			internal string TrackingPrefix { get { return this.trackingprefix; } }
		}

		/// <summary>
		/// The int ids are boxed into the object array the criteria take. For example, Schedule
		/// mode with ids {3, 5} selects the services of schedules 3 and 5.
		/// </summary>
		internal ServiceInfo(FilterMode mode, int[] ids) : base("Services", typeof(Service), new DataField[] {
			new DataField("ServiceID", typeof(int), true),
			new DataField("RecordingType", typeof(int), false),
			new DataField("Tracking", typeof(bool), false),
			new DataField("TrackingPrefix", typeof(string), false) },
			new DataCriteria[] { new DataCriteria((mode == FilterMode.Schedule) ? "ScheduleID" : "ServiceID", typeof(int), Array.ConvertAll<int, object>(ids, delegate(int id) { return id; })) })
		{
		}
	}
}
