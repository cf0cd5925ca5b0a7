/*
 * Loads the ClientGroupList view for the client in ClientFilter, one row per relationship keyed by
 * RelationID and carrying only the group's name. No change permissions are set and the rows have
 * no setters, so the table is only read.
 */
using System;

using Galnelin.Frameworks.N400005.Attributes;
using Galnelin.Interfaces.N200015;

namespace Galnelin.Executables.N10010.Database.Readonly.Group
{
	/// <summary>
	/// The groups of the client in ClientFilter, one row per relationship.
	/// </summary>
	internal class ClientGroups : TypedTable
	{
		/// <summary>
		/// Criteria reads this at each load. ClientID is filtered on but not loaded.
		/// </summary>
		internal int ClientFilter;

		protected override Type GetMemberType()
		{
			return typeof(ClientGroup);
		}

		public override string DbObject()
		{
			return "ClientGroupList";
		}

		public override DataField[] Fields()
		{
			return new DataField[] {
				new DataField("RelationID", typeof(int), true),
				new DataField("GroupName", typeof(string), false) };
		}

		public override DataCriteria[] Criteria()
		{
			return new DataCriteria[] { new DataCriteria("ClientID", typeof(int), new object[] { ClientFilter }) };
		}

		internal class ClientGroup : TypedRow
		{
			private string groupname;

			[Constructor(0)]
			internal ClientGroup(int relationid, string groupname)
			{
				id = relationid;
				this.groupname = groupname;
			}

			internal int RelationID { get { return id; } }
			internal string GroupName { get { return groupname; } }
		}
	}
}
