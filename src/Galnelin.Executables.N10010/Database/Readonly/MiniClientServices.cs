/*
 * Loads ClientServiceList rows with only their id, service name and status, for the clients in
 * Filter, or for all of them when Filter is null. FilterMode names the column the ids are matched
 * against; its only member is ClientID. The rows have no setters, and Status is the stored int
 * cast to ClientServiceStatus.
 */
using System;

using Galnelin.Frameworks.N400005.Attributes;
using Galnelin.Interfaces.N200015;

namespace Galnelin.Executables.N10010.Database.Readonly.Service
{
	/// <summary>
	/// Client services with the service's name, for the clients in Filter.
	/// </summary>
	internal class MiniClientServices : TypedTable
	{
		internal enum FilterField { ClientID }

		internal FilterField FilterMode;
		/// <summary>
		/// Null means no filtering here, unlike EmailAddresses.Filter, which is converted without a
		/// check.
		/// </summary>
		internal int[] Filter;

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
				new DataField("Status", typeof(int), false) };
		}

		/// <summary>
		/// Without a filter every client service loads.
		/// </summary>
		public override DataCriteria[] Criteria()
		{
			if (Filter == null)
				return null;

			return new DataCriteria[] {
				new DataCriteria(FilterMode.ToString(), typeof(int), Array.ConvertAll<int, object>(Filter, i => i)) };
		}

		internal class ClientService : TypedRow
		{
			private string servicename;
			private ClientServiceStatus status;

			[Constructor(0)]
			internal ClientService(int clientserviceid, string servicename, int status)
			{
				id = clientserviceid;
				this.servicename = servicename;
				this.status = (ClientServiceStatus)status;
			}

			internal int ClientServiceID { get { return id; } }
			internal string ServiceName { get { return servicename; } }
			internal ClientServiceStatus Status { get { return status; } }
		}
	}
}
