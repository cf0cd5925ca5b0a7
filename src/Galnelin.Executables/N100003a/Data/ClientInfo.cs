/*
 * Loads the ClientServices rows of one service as typed Client rows, filtered on ServiceID. The
 * Client constructor takes the four listed fields in their listed order. The stored status and
 * priority integers are cast to the Constants enums, so their numbers must keep matching those
 * enums' member order.
 */
using Galnelin.Frameworks.N400005.Attributes;
using Galnelin.Interfaces.N200015;

namespace Galnelin.Executables.N100003a.Data
{
	/// <summary>
	/// The clients of a service, one row for each client service, with the address the service
	/// sends to (0 for none).
	/// </summary>
	internal class ClientInfo : TypedTable
	{
		internal class Client : TypedRow
		{
			private Constants.ClientStatus status;
			private int addressid;
			private Constants.PriorityType priority;

			[Constructor(0)]
			internal Client(int clientserviceid, int status, int addressid, int priority) : base(clientserviceid)
			{
				this.status = (Constants.ClientStatus)status;
				this.addressid = addressid;
				// For example, a stored 2 becomes High. Any value outside 0 to 2 still casts, but
				// to an enum value with no name.
				this.priority = (Constants.PriorityType)priority;
			}

			internal Constants.ClientStatus Status { get { return this.status; } }
			internal int AddressID { get { return this.addressid; } }
			internal Constants.PriorityType Priority { get { return this.priority; } }
		}

		internal ClientInfo(int serviceid) : base("ClientServices", typeof(Client), new DataField[] {
			new DataField("ClientServiceID", typeof(int), true),
			new DataField("Status", typeof(int), false),
			new DataField("AddressID", typeof(int), false),
			new DataField("Priority", typeof(int), false) },
			new DataCriteria[] { new DataCriteria("ServiceID", typeof(int), new object[] { serviceid }) })
		{
		}
	}
}
