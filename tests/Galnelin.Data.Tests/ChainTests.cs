/*
 * Exercises the data chain on the one database that Chain builds: login codes, the driver's
 * connection, and saves that carry new identities along foreign keys. It also covers saving one
 * table, updates and deletes, key fields placed anywhere in the field list, RejectChanges with
 * cascading relations, and scalar queries through ItemQuery. Each test makes its own DataSet,
 * named by a new Guid, through Chain.NewDataSet. Results are checked with Load, which fills a
 * separate DataSet, so every check reads the database rather than the rows already held in memory.
 * One test moves the database file away; Chain's assembly attribute turns off parallel runs so no
 * other test sees that.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Net;
using Galnelin.Data.N430010;
using Galnelin.Frameworks.N400005.Data;
using Galnelin.Interfaces.N200015;
using Xunit;

namespace Galnelin.Data.Tests
{
	/// <summary>
	/// The data chain as the programs use it: Framework, SQLConnector and MSAccessDriver found
	/// through the registry, on the database the setup command made.
	/// </summary>
	public class ChainTests
	{
		[Fact]
		public void TryLoginGivesTheLoginFormsCodes()
		{
			// The codes: 0 for the right password, 1 for a wrong or empty one, 3 when the plug-in
			// is not an IData, and 2 when the database file is missing.
			Assert.Equal(0, Framework.TryLogin(Chain.Provider, Chain.Credentials));
			Assert.Equal(1, Framework.TryLogin(Chain.Provider, new NetworkCredential("user", "wrong")));
			Assert.Equal(1, Framework.TryLogin(Chain.Provider, new NetworkCredential("user", "")));
			// The driver is no IData plug-in.
			Assert.Equal(3, Framework.TryLogin(new ChainProvider("MSAccessDriver"), Chain.Credentials));

			// The file is moved back in finally so the later tests find the database even if an
			// assertion fails.
			File.Move(Chain.Database, Chain.Database + ".away");
			try
			{
				Assert.Equal(2, Framework.TryLogin(Chain.Provider, Chain.Credentials));
				// A failed login on a missing file does not create a new, empty database.
				Assert.False(File.Exists(Chain.Database));
			}
			finally
			{
				File.Move(Chain.Database + ".away", Chain.Database);
			}
		}

		[Fact]
		public void DriverTakesTheGivenPasswordAndKeepsItsConnectionThroughALoginTest()
		{
			string password = Chain.Credentials.Password;
			MSAccessDriver driver = new MSAccessDriver { ApplicationKey = "Futures" };

			// A wrong password throws some DbException. A failed TryLogin afterwards leaves the
			// connection opened with the right password still open.
			Assert.ThrowsAny<DbException>(() => driver.Connection("user", "wrong"));
			System.Data.IDbConnection connection = driver.Connection("user", password);
			Assert.Equal(1, driver.TryLogin("user", "wrong"));
			Assert.Equal(System.Data.ConnectionState.Open, connection.State);
			driver.Close();
		}

		[Fact]
		public void SaveGivesTheNewIdentitiesThroughTheForeignKeysToChildAndGrandchild()
		{
			// The other table is added and then removed, to show that removing a table leaves the
			// relations between the remaining ones in place.
			Items parents = new Items(), children = new Items(), grandchildren = new Items(), other = new Items();
			DataSet ds = Chain.NewDataSet();
			// Listed child first; the save writes each parent before its child.
			ds.Tables.AddRange(new DataTable[] { grandchildren, parents, children, other });
			Framework.ForeignKeys.Add(new ForeignKeyRelation("ParentChild", parents, "ID", children, "ParentID", AcceptRejectRule.Cascade));
			Framework.ForeignKeys.Add(new ForeignKeyRelation("ChildGrandchild", children, "ID", grandchildren, "ParentID", AcceptRejectRule.Cascade));
			// Removing another table leaves these keys.
			ds.Tables.Remove(other);
			// Add gives each row a temporary ID from NewRowID, and each child takes its parent's
			// temporary ID. Saving replaces the IDs with database identities and passes them down
			// both relations.
			Item parent = parents.Add(0, "parent");
			Item child = children.Add(parent.ID, "child");
			Item grandchild = grandchildren.Add(child.ID, "grandchild");

			ds.Save();

			Assert.True(parent.ID > 0);
			Assert.Equal(parent.ID, child.ParentID);
			// After the save, every written row is back in the Original state.
			Assert.Equal(DataRowState.Original, child.RowState);
			// Loads by both new parent IDs, so exactly the child and the grandchild must come
			// back.
			Items loaded = Load(new DataCriteria("ParentID", typeof(int), new object[] { parent.ID, child.ID }));
			Assert.Equal(new int[] { child.ID, grandchild.ID }, Array.ConvertAll(loaded.Rows.ToArray(), r => ((Item)r).ID));
		}

		[Fact]
		public void SavingOneTableLeavesTheChangesOfTheOthers()
		{
			Items saved = new Items(), pending = new Items();
			DataSet ds = Chain.NewDataSet();
			ds.Tables.AddRange(new DataTable[] { saved, pending });
			saved.Add(0, "saved");
			pending.Add(0, "pending");

			// Saving only the first table leaves the second table's added row pending.
			ds.Save(saved);

			Assert.False(saved.HasChanges);
			Assert.True(pending.HasChanges);
		}

		[Fact]
		public void TableRowEventsReachHandlersAddedAfterConstruction()
		{
			Items items = new Items();
			DataRow added = null;
			// A handler attached after the table was built still gets the row that Add returns.
			items.RowAdded += delegate(object sender, DataRowEventArgs e) { added = e.Row; };
			Assert.Same(items.Add(0, "added"), added);
		}

		[Fact]
		public void SaveUpdatesAndDeletesLoadedRows()
		{
			Items items = new Items();
			DataSet ds = Chain.NewDataSet();
			ds.Tables.Add(items);
			items.Add(0, "keep");
			items.Add(0, "drop");
			ds.Save();

			items = Load(new DataCriteria("Name", typeof(string), new object[] { "keep", "drop" }));
			Item kept = (Item)items.Rows[0], dropped = (Item)items.Rows[1];
			kept.Name = "kept";
			dropped.Delete();
			items.DataSet.Save();

			// After the save, the deleted row has left the collection, and the kept row is
			// Original again.
			Assert.Same(kept, Assert.Single(items.Rows.ToArray()));
			Assert.Equal(DataRowState.Original, kept.RowState);
			// In the database only the kept row remains, under its new name.
			items = Load(new DataCriteria("Name", typeof(string), new object[] { "keep", "kept", "drop" }));
			Assert.Equal(kept.ID, ((Item)Assert.Single(items.Rows.ToArray())).ID);
		}

		[Fact]
		public void SaveInsertsAndUpdatesATableWithItsKeyLast()
		{
			Items items = new Items();
			// The key field is listed last; the insert must still write back the identity, and the
			// update must still find the row by it.
			items.fields = new DataField[] { new DataField("ParentID", typeof(int), false), new DataField("Name", typeof(string), false), new DataField("ID", typeof(int), true) };
			Chain.NewDataSet().Tables.Add(items);
			Item item = items.Add(0, "inserted");
			items.DataSet.Save();
			item.Name = "updated";
			items.DataSet.Save();

			Assert.Equal("updated", ((Item)Assert.Single(Load(new DataCriteria("ID", typeof(int), new object[] { item.ID })).Rows.ToArray())).Name);
		}

		[Fact]
		public void SaveUpdatesAndDeletesOnlyTheRowMatchingEveryKeyField()
		{
			Items items = new Items();
			Chain.NewDataSet().Tables.Add(items);
			Item first = items.Add(99, "first"), second = items.Add(99, "second");
			items.DataSet.Save();
			// After the insert, ParentID and ID both become key fields. Both rows share ParentID
			// 99, so only ID tells them apart, and the update and delete must use every key field.
			items.fields = new DataField[] { new DataField("ParentID", typeof(int), true), new DataField("ID", typeof(int), true), new DataField("Name", typeof(string), false) };
			second.Name = "renamed";
			items.DataSet.Save();
			first.Delete();
			items.DataSet.Save();

			Assert.Equal("renamed", ((Item)Assert.Single(Load(new DataCriteria("ParentID", typeof(int), new object[] { 99 })).Rows.ToArray())).Name);
		}

		[Fact]
		public void LoadedRowsRejectTheirChangesAndFollowTheirParentOnlyThroughItsKey()
		{
			Items items = new Items();
			Chain.NewDataSet().Tables.Add(items);
			Item saved = items.Add(0, "parent"), savedchild = items.Add(0, "child");
			items.DataSet.Save();
			// The parent's other field holds the same value as the child's key.
			saved.ParentID = saved.ID;
			savedchild.ParentID = saved.ID;
			items.DataSet.Save();
			Items parents = new Items(new DataCriteria("ID", typeof(int), new object[] { saved.ID }));
			Items children = new Items(new DataCriteria("ID", typeof(int), new object[] { savedchild.ID }));
			DataSet ds = Chain.NewDataSet();
			ds.Tables.AddRange(new DataTable[] { children, parents });
			Framework.ForeignKeys.Add(new ForeignKeyRelation("CascadeChild", parents, "ID", children, "ParentID", AcceptRejectRule.Cascade));
			ds.Load();
			Item parent = (Item)parents.Rows[0], child = (Item)children.Rows[0];

			parent.Name = "changed";
			children.Add(parent.ID, "added");
			// RejectChanges undoes the rename and removes the added row, leaving the loaded child
			// as the only one.
			ds.RejectChanges();
			Assert.Equal("parent", parent.Name);
			Assert.Equal(DataRowState.Original, parent.RowState);
			Assert.Same(child, Assert.Single(children.Rows.ToArray()));

			// Changing the parent's non-key field must not reach the child, which still holds the
			// parent's ID and stays Original.
			parent.ParentID = 0;
			Assert.Equal(parent.ID, child.ParentID);
			Assert.Equal(DataRowState.Original, child.RowState);

			// Deleting the parent marks the child Deleted through the cascade, and the save
			// removes both from the database.
			parent.Delete();
			Assert.Equal(DataRowState.Deleted, child.RowState);
			ds.Save();
			Assert.Empty(Load(new DataCriteria("ID", typeof(int), new object[] { parent.ID, child.ID })).Rows.ToArray());
		}

		[Fact]
		public void QueryGroupsTheValuesOfEachCriterion()
		{
			ItemQuery.Run(OperationType.Create, "Name", "group1");
			ItemQuery.Run(OperationType.Create, "Name", "group2");
			DataCriteria both = new DataCriteria("Name", typeof(string), new object[] { "group1", "group2" });
			DataCriteria second = new DataCriteria("Name", typeof(string), new object[] { "group2" });

			// The values within one criterion are alternatives, and all the criteria must hold.
			// Here (group1 or group2) together with group2 matches only group2, so only that row
			// is read and then deleted.
			Assert.Equal("group2", ItemQuery.Run(OperationType.Read, "Name", null, both, second));
			ItemQuery.Run(OperationType.Delete, "Name", null, both, second);
			Assert.Equal("group1", ItemQuery.Run(OperationType.Read, "Name", null, both));
		}

		[Fact]
		public void QueryCreatesReadsUpdatesAndDeletes()
		{
			ItemQuery.Run(OperationType.Create, "Name", "q1");
			int id = (int)ItemQuery.Run(OperationType.Read, "ID", null, new DataCriteria("Name", typeof(string), new object[] { "q1" }));
			DataCriteria row = new DataCriteria("ID", typeof(int), new object[] { id });

			ItemQuery.Run(OperationType.Update, "Name", "q2", row);
			Assert.Equal("q2", ItemQuery.Run(OperationType.Read, "Name", null, row));
			ItemQuery.Run(OperationType.Delete, "Name", null, row);
			// A read that matches no row returns null.
			Assert.Null(ItemQuery.Run(OperationType.Read, "Name", null, row));
		}

		private static Items Load(DataCriteria criteria)
		{
			Items items = new Items(criteria);
			Chain.NewDataSet().Tables.Add(items);
			items.DataSet.Load();
			return items;
		}
	}
}
