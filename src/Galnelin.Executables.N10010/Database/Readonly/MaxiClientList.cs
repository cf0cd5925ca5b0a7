/*
 * Loads the Clients columns the main window shows as Client rows with no setters, keyed by
 * ClientID. Criteria is not overridden, so the base's null loads all clients whatever Query and
 * Filter hold. No change permissions are set.
 */
using System;

using Galnelin.Frameworks.N400005.Attributes;
using Galnelin.Interfaces.N200015;

namespace Galnelin.Executables.N10010.Database.Readonly.Clients
{
	/// <summary>
	/// The clients as the main window lists them.
	/// </summary>
	internal class MaxiClientList : TypedTable
	{
		/// <summary>
		/// The main window sets Query and Filter; no criteria are made from them, so every client is
		/// loaded.
		/// </summary>
		internal string Query;
		internal int[] Filter;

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

		/// <summary>
		/// Sorts by name.
		/// </summary>
		internal class Client : TypedRow, IComparable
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
			/// The key comes from the base's id, which only the constructor sets in this class.
			/// </summary>
			internal int ClientID { get { return id; } }
			internal string FullName { get { return fullname; } }
			internal string Address { get { return address; } }
			internal string City { get { return city; } }
			internal string State { get { return state; } }
			internal string PostalCode { get { return postalcode; } }

			/// <summary>
			/// Orders by FullName using string.Compare, which is culture-sensitive and
			/// case-sensitive and puts a null name before any other. The cast throws
			/// InvalidCastException when obj is not this class's Client.
			/// </summary>
			public int CompareTo(object obj)
			{
				return string.Compare(fullname, ((Client)obj).fullname);
			}
		}
	}
}
