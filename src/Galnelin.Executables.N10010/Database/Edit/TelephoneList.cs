using System;

using Galnelin.Frameworks.N400005.Attributes;
using Galnelin.Interfaces.N200015;

namespace Galnelin.Executables.N10010.Database.Edit.Telephones
{
	/// <summary>
	/// The telephone numbers of the client in ClientFilter, for the client editor.
	/// </summary>
	internal class TelephoneList : TypedTable
	{
		internal int ClientFilter;

		internal TelephoneList()
		{
			Additions_Allowed = true;
			Edits_Allowed = true;
			Deletions_Allowed = true;
		}

		protected override Type GetMemberType()
		{
			return typeof(Telephone);
		}

		public override string DbObject()
		{
			return "Telephones";
		}

		public override DataField[] Fields()
		{
			return new DataField[] {
				new DataField("TelephoneID", typeof(int), true),
				new DataField("ClientID", typeof(int), false),
				new DataField("Number", typeof(string), false),
				new DataField("Description", typeof(string), false),
				new DataField("IsDefault", typeof(bool), false) };
		}

		public override DataCriteria[] Criteria()
		{
			return new DataCriteria[] { new DataCriteria("ClientID", typeof(int), new object[] { ClientFilter }) };
		}

		/// <summary>
		/// A number with a temporary id; it is stored once added and saved.
		/// </summary>
		internal Telephone NewTelephone(int clientid, string number, string description, bool isdefault)
		{
			return new Telephone(NewRowID, clientid, number, description, isdefault);
		}

		internal class Telephone : TypedRow
		{
			private int clientid;
			private string number;
			private string description;
			private bool isdefault;

			[Constructor(0)]
			internal Telephone(int telephoneid, int clientid, string number, string description, bool isdefault)
			{
				id = telephoneid;
				this.clientid = clientid;
				this.number = number;
				this.description = description;
				this.isdefault = isdefault;
			}

			internal int TelephoneID { get { return id; } }
			/// <summary>
			/// Set by the framework when a new client's insert gives it its identity.
			/// </summary>
			internal int ClientID { get { return clientid; } set { Set(ref clientid, value); } }
			internal string Number { get { return number; } set { Set(ref number, value); } }
			internal string Description { get { return description; } set { Set(ref description, value); } }
			internal bool IsDefault { get { return isdefault; } set { Set(ref isdefault, value); } }
		}
	}
}
