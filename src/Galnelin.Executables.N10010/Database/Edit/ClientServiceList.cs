/*
 * Maps the ClientServiceList view to typed rows for one client, selected by ClientID =
 * ClientFilter even though ClientID is not among the loaded fields. Only edits are enabled. Only
 * Status, Priority and AddressID have tracking setters; ServiceName and Date are read-only. Status
 * and Priority load as ints and are cast to their enums in the constructor.
 */
using System;

using Galnelin.Frameworks.N400005.Attributes;
using Galnelin.Interfaces.N200015;

namespace Galnelin.Executables.N10010.Database.Edit.Service
{
	/// <summary>
	/// The services of the client in ClientFilter with the service's name, for the client editor.
	/// Saving writes status, priority and address back through the view's update trigger.
	/// </summary>
	internal class ClientServiceList : TypedTable
	{
		/// <summary>
		/// Criteria reads this at each load, so it must be set before loading.
		/// </summary>
		internal int ClientFilter;

		internal ClientServiceList()
		{
			Edits_Allowed = true;
		}

		protected override Type GetMemberType()
		{
			return typeof(ClientService);
		}

		public override string DbObject()
		{
			return "ClientServiceList";
		}

		public override DataField[] Fields()
		{
			return new DataField[] {
				new DataField("ClientServiceID", typeof(int), true),
				new DataField("ServiceName", typeof(string), false),
				new DataField("Date", typeof(DateTime), false),
				new DataField("Status", typeof(int), false),
				new DataField("Priority", typeof(int), false),
				new DataField("AddressID", typeof(int), false) };
		}

		public override DataCriteria[] Criteria()
		{
			return new DataCriteria[] { new DataCriteria("ClientID", typeof(int), new object[] { ClientFilter }) };
		}

		internal class ClientService : TypedRow
		{
			private string servicename;
			private DateTime date;
			private ClientServiceStatus status;
			private PriorityType priority;
			private int addressid;

			/// <summary>
			/// The parameter order must match Fields, because the framework builds rows through
			/// this [Constructor(0)] constructor.
			/// </summary>
			[Constructor(0)]
			internal ClientService(int clientserviceid, string servicename, DateTime date, int status, int priority, int addressid)
			{
				id = clientserviceid;
				this.servicename = servicename;
				this.date = date;
				// The cast accepts any int, so a stored value that matches no named
				// ClientServiceStatus member still loads.
				this.status = (ClientServiceStatus)status;
				this.priority = (PriorityType)priority;
				this.addressid = addressid;
			}

			internal int ClientServiceID { get { return id; } }
			internal string ServiceName { get { return servicename; } }
			internal DateTime Date { get { return date; } }
			internal ClientServiceStatus Status { get { return status; } set { Set(ref status, value); } }
			internal PriorityType Priority { get { return priority; } set { Set(ref priority, value); } }
			internal int AddressID { get { return addressid; } set { Set(ref addressid, value); } }
		}
	}
}
