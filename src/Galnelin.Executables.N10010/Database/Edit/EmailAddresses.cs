/*
 * Loads the Addresses table as rows with no setters, filtered on the column that FilterMode names
 * against the ids in Filter. ToString returns the address, so a combo box that holds these rows
 * shows the address text.
 */
using System;

using Galnelin.Frameworks.N400005.Attributes;
using Galnelin.Interfaces.N200015;

namespace Galnelin.Executables.N10010.Database.Edit.EMail
{
	/// <summary>
	/// The e-mail/SMS addresses of the clients in Filter.
	/// </summary>
	internal class EmailAddresses : TypedTable
	{
		internal enum FilterField { ClientID }

		internal FilterField FilterMode;
		/// <summary>
		/// This must be set before Criteria runs, because it is passed to Array.ConvertAll with no
		/// null check.
		/// </summary>
		internal int[] Filter;

		protected override Type GetMemberType()
		{
			return typeof(EmailAddress);
		}

		public override string DbObject()
		{
			return "Addresses";
		}

		public override DataField[] Fields()
		{
			return new DataField[] {
				new DataField("AddressID", typeof(int), true),
				new DataField("Address", typeof(string), false),
				new DataField("IsDefault", typeof(bool), false) };
		}

		public override DataCriteria[] Criteria()
		{
			return new DataCriteria[] {
				new DataCriteria(FilterMode.ToString(), typeof(int), Array.ConvertAll<int, object>(Filter, i => i)) };
		}

		internal class EmailAddress : TypedRow
		{
			private string address;
			private bool isdefault;

			[Constructor(0)]
			internal EmailAddress(int addressid, string address, bool isdefault)
			{
				id = addressid;
				this.address = address;
				this.isdefault = isdefault;
			}

			internal int AddressID { get { return id; } }
			internal string Address { get { return address; } }
			internal bool IsDefault { get { return isdefault; } }

			/// <summary>
			/// The text a combo box shows.
			/// </summary>
			public override string ToString()
			{
				return address;
			}
		}
	}
}
