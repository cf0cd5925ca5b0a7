using System;

using Galnelin.Frameworks.N400005.Attributes;
using Galnelin.Interfaces.N200015;

namespace Galnelin.Executables.N10010.Database.Edit.Group
{
	/// <summary>
	/// Every group, for the group administration.
	/// </summary>
	internal class GroupList : TypedTable
	{
		internal GroupList()
		{
			Additions_Allowed = true;
			Edits_Allowed = true;
			Deletions_Allowed = true;
		}

		protected override Type GetMemberType()
		{
			return typeof(Group);
		}

		public override string DbObject()
		{
			return "Groups";
		}

		public override DataField[] Fields()
		{
			return new DataField[] {
				new DataField("GroupID", typeof(int), true),
				new DataField("GroupName", typeof(string), false) };
		}

		/// <summary>
		/// A group with an empty name and a temporary id; it is stored once added and saved.
		/// </summary>
		internal Group NewGroup()
		{
			return new Group(NewRowID, string.Empty);
		}

		/// <summary>
		/// Sorts by name, and shows its name in a combo box.
		/// </summary>
		internal class Group : TypedRow, IViewItem, IComparable
		{
			private string name;

			[Constructor(0)]
			internal Group(int groupid, string name)
			{
				id = groupid;
				this.name = name;
			}

			internal int GroupID { get { return id; } }
			internal string Name { get { return name; } set { Set(ref name, value); } }

			/// <summary>
			/// The provider reads the name under its column's name.
			/// </summary>
			private string GroupName { get { return name; } }

			public int ItemID { get { return id; } }
			public string DisplayValue { get { return name; } }

			public int CompareTo(object obj)
			{
				return string.Compare(name, ((Group)obj).name);
			}

			public override string ToString()
			{
				return name;
			}
		}
	}

	/// <summary>
	/// Every group's members, one row per group and client.
	/// </summary>
	internal class RelationshipList : TypedTable
	{
		internal RelationshipList()
		{
			Additions_Allowed = true;
			Deletions_Allowed = true;
		}

		protected override Type GetMemberType()
		{
			return typeof(Relationship);
		}

		public override string DbObject()
		{
			return "GroupRelationships";
		}

		public override DataField[] Fields()
		{
			return new DataField[] {
				new DataField("RelationID", typeof(int), true),
				new DataField("GroupID", typeof(int), false),
				new DataField("ClientID", typeof(int), false) };
		}

		internal Relationship NewRelationship(int groupid, int clientid)
		{
			return new Relationship(NewRowID, groupid, clientid);
		}

		internal class Relationship : TypedRow
		{
			private int groupid;
			private int clientid;

			[Constructor(0)]
			internal Relationship(int relationid, int groupid, int clientid)
			{
				id = relationid;
				this.groupid = groupid;
				this.clientid = clientid;
			}

			internal int RelationID { get { return id; } }

			/// <summary>
			/// Set only through the framework's foreign key, which gives a new group's members the
			/// group's stored id; such members are new rows themselves, so nothing is tracked.
			/// </summary>
			internal int GroupID { get { return groupid; } set { groupid = value; } }
			internal int ClientID { get { return clientid; } }
		}
	}
}
