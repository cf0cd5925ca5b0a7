/*
 * Loads only ClientID and FullName for every client in the Clients table, as rows with no setters.
 * Through IViewItem, ItemID gives the id and DisplayValue gives the name for lists, and CompareTo
 * sorts the rows by name.
 */
using System;

using Galnelin.Frameworks.N400005.Attributes;
using Galnelin.Interfaces.N200015;

namespace Galnelin.Executables.N10010.Database.Readonly.Clients
{
	/// <summary>
	/// The clients' names, as the administration windows list them.
	/// </summary>
	internal class MiniClientList : TypedTable
	{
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
				new DataField("FullName", typeof(string), false) };
		}

		/// <summary>
		/// Sorts by name.
		/// </summary>
		internal class Client : TypedRow, IViewItem, IComparable
		{
			private string fullname;

			[Constructor(0)]
			internal Client(int clientid, string fullname)
			{
				id = clientid;
				this.fullname = fullname;
			}

			internal int ClientID { get { return id; } }
			internal string FullName { get { return fullname; } }

			public int ItemID { get { return id; } }
			public string DisplayValue { get { return fullname; } }

			/// <summary>
			/// This uses string.Compare's ordering. obj must be a MiniClientList.Client, or the
			/// cast throws.
			/// </summary>
			public int CompareTo(object obj)
			{
				return string.Compare(fullname, ((Client)obj).fullname);
			}
		}
	}
}
