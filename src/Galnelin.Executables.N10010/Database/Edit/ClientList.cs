/*
 * Maps the Clients table to typed Client rows for editing one client. Criteria restricts the load
 * to ClientID equal to ClientFilter. Fields lists the columns in the order of the Client
 * constructor's parameters, and the row properties carry the same names so the provider can read
 * them. Additions and edits are enabled but deletions are not. NewClient gives a blank row whose
 * id comes from NewRowID until its insert.
 */
using System;

using Galnelin.Frameworks.N400005.Attributes;
using Galnelin.Interfaces.N200015;

namespace Galnelin.Executables.N10010.Database.Edit.Clients
{
	/// <summary>
	/// The client in ClientFilter, or a new one, for the client editor.
	/// </summary>
	internal class ClientList : TypedTable
	{
		/// <summary>
		/// Criteria reads this each time it builds the load, so set it before loading; left unset,
		/// its default 0 is the criterion value.
		/// </summary>
		internal int ClientFilter;

		internal ClientList()
		{
			Additions_Allowed = true;
			Edits_Allowed = true;
		}

		protected override Type GetMemberType()
		{
			return typeof(Client);
		}

		public override string DbObject()
		{
			return "Clients";
		}

		public override DataField[] Fields()
		{
			return new DataField[] {
				new DataField("ClientID", typeof(int), true),
				new DataField("FullName", typeof(string), false),
				new DataField("Address", typeof(string), false),
				new DataField("City", typeof(string), false),
				new DataField("State", typeof(string), false),
				new DataField("PostalCode", typeof(string), false) };
		}

		public override DataCriteria[] Criteria()
		{
			return new DataCriteria[] { new DataCriteria("ClientID", typeof(int), new object[] { ClientFilter }) };
		}

		/// <summary>
		/// A client with empty fields and a temporary id; it is stored once added and saved.
		/// </summary>
		internal Client NewClient()
		{
			// All five text fields start as string.Empty, not null.
			return new Client(NewRowID, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
		}

		internal class Client : TypedRow
		{
			private string fullname;
			private string address;
			private string city;
			private string state;
			private string postalcode;

			[Constructor(0)]
			internal Client(int clientid, string fullname, string address, string city, string state, string postalcode)
			{
				id = clientid;
				this.fullname = fullname;
				this.address = address;
				this.city = city;
				this.state = state;
				this.postalcode = postalcode;
			}

			/// <summary>
			/// There is no setter; the key changes only through the base's id, which
			/// TypedTable.UpdateField sets from the identity an insert returns.
			/// </summary>
			internal int ClientID { get { return id; } }
			internal string FullName { get { return fullname; } set { Set(ref fullname, value); } }
			internal string Address { get { return address; } set { Set(ref address, value); } }
			internal string City { get { return city; } set { Set(ref city, value); } }
			internal string State { get { return state; } set { Set(ref state, value); } }
			internal string PostalCode { get { return postalcode; } set { Set(ref postalcode, value); } }
		}
	}
}
