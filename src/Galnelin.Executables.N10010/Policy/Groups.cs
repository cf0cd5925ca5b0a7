using System;

using Galnelin.Executables.N10010.Database.Edit.Group;
using Galnelin.Frameworks.N400005.Data;

namespace Galnelin.Executables.N10010.Policy
{
	/// <summary>
	/// The groups and their members, edited together and saved at once.
	/// </summary>
	internal class Groups : BasePolicy
	{
		private GroupList groups;
		private RelationshipList relationships;

		/// <summary>
		/// Private so that instances come only from Create, which loads the data set.
		/// </summary>
		Groups()
		{
			groups = new GroupList();
			relationships = new RelationshipList();
			data.Tables.AddRange(new DataTable[] { groups, relationships });

			// A new group is stored before its members, which then take its stored id.
			Framework.ForeignKeys.Add(new ForeignKeyRelation("grouprelationships", groups, "GroupID", relationships, "GroupID", AcceptRejectRule.Cascade));
		}

		internal static Groups Create()
		{
			Groups g = new Groups();
			g.data.Load();
			return g;
		}

		protected override string DataSetName { get { return "groupdata"; } }

		/// <summary>
		/// The groups not deleted.
		/// </summary>
		internal GroupList.Group[] GetGroups(bool sort)
		{
			DataView view = new DataView(groups, DataRowState.Original | DataRowState.Added | DataRowState.Modified);
			if (sort)
			{
				view.Sort();
			}
			return Array.ConvertAll<DataRow, GroupList.Group>(view.Rows, r => (GroupList.Group)r);
		}

		internal GroupList.Group GetGroup(int groupid)
		{
			foreach (GroupList.Group group in groups.Rows)
			{
				if (group.GroupID == groupid)
				{
					return group;
				}
			}
			return null;
		}

		internal GroupList.Group NewGroup()
		{
			return groups.NewGroup();
		}

		internal void AddGroup(GroupList.Group group)
		{
			groups.Add(group);
		}

		/// <summary>
		/// Removes the group with its members.
		/// </summary>
		internal void RemoveGroup(int groupid)
		{
			foreach (RelationshipList.Relationship relationship in GetRelations(groupid))
			{
				relationship.Delete();
			}
			GetGroup(groupid).Delete();
		}

		/// <summary>
		/// The group's members not removed.
		/// </summary>
		internal RelationshipList.Relationship[] GetRelations(int groupid)
		{
			DataView view = new DataView(relationships, DataRowState.Original | DataRowState.Added);
			view.Filter("GroupID", groupid);
			return Array.ConvertAll<DataRow, RelationshipList.Relationship>(view.Rows, r => (RelationshipList.Relationship)r);
		}

		internal bool HasRelation(int clientid, int groupid)
		{
			return Array.Exists(GetRelations(groupid), r => r.ClientID == clientid);
		}

		internal void AddRelationship(int groupid, int clientid)
		{
			relationships.Add(relationships.NewRelationship(groupid, clientid));
		}

		internal void RemoveRelationship(int groupid, int clientid)
		{
			Array.Find(GetRelations(groupid), r => r.ClientID == clientid).Delete();
		}
	}
}
