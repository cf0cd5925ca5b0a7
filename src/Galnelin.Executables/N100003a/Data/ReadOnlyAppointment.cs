/*
 * Reads Appointments rows as typed Appointment rows holding the address, tracking flag and due
 * time. The parameterless constructor passes null criteria, so every row loads. The other
 * constructor filters on a single AppointmentID. Both share FIELDS, whose order the Appointment
 * constructor's parameters follow.
 */
using System;
using Galnelin.Frameworks.N400005.Attributes;
using Galnelin.Interfaces.N200015;

namespace Galnelin.Executables.N100003a.Data
{
	/// <summary>
	/// One appointment, or all of them for the requery, read only.
	/// </summary>
	internal class ReadOnlyAppointment : TypedTable
	{
		internal class Appointment : TypedRow
		{
			private int addressid;
			private bool tracking;
			private DateTime duetime;

			[Constructor(0)]
			internal Appointment(int appointmentid, int addressid, bool tracking, DateTime duetime) : base(appointmentid)
			{
				this.addressid = addressid;
				this.tracking = tracking;
				this.duetime = duetime;
			}

			/// <summary>
			/// TypedTable.GetFieldValue finds values by reflection on the field name, so the key
			/// needs a property named AppointmentID.
			/// </summary>
			internal int AppointmentID { get { return this.ID; } }
			internal int AddressID { get { return this.addressid; } }
			internal bool Tracking { get { return this.tracking; } }
			internal DateTime DueTime { get { return this.duetime; } }
		}

		private static readonly DataField[] FIELDS = new DataField[] {
			new DataField("AppointmentID", typeof(int), true),
			new DataField("AddressID", typeof(int), false),
			new DataField("Tracking", typeof(bool), false),
			new DataField("DueTime", typeof(DateTime), false) };

		internal ReadOnlyAppointment() : base("Appointments", typeof(Appointment), FIELDS, null)
		{
		}

		internal ReadOnlyAppointment(int appointmentid) : base("Appointments", typeof(Appointment), FIELDS,
			new DataCriteria[] { new DataCriteria("AppointmentID", typeof(int), new object[] { appointmentid }) })
		{
		}
	}
}
