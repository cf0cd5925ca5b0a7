/*
 * Maps a test-only table, Items (ID, ParentID, Name), into the framework's typed data classes. The
 * connector asks Items for the database object, its fields and its criteria, reads each row's
 * values through GetFieldValue, and writes generated identities back through UpdateField. Item
 * keeps a row's three values and reports changes through the framework's changing and changed
 * events. ItemQuery is a procedure with one input column and an output named Result; Run builds
 * the query, executes it, and returns what the connector wrote to Result.
 */
using System;
using CommandType = System.Data.CommandType;
using ParameterDirection = System.Data.ParameterDirection;
using System.Net;
using System.Reflection;
using Galnelin.Frameworks.N400005.Attributes;
using Galnelin.Frameworks.N400005.Data;
using Galnelin.Interfaces.N200015;

namespace Galnelin.Data.Tests
{
	/// <summary>
	/// A test-local typed table on the Items table (ID, ParentID, Name); a parent's rows and its
	/// children's rows are two such tables.
	/// </summary>
	class Items : DataTable, IDataCollection
	{
		/// <summary>
		/// When Items is built with no arguments, params gives an empty array, not null.
		/// </summary>
		private DataCriteria[] criteria;
		// The fields the connector reads and writes; loads give them to the rows in this order.
		internal DataField[] fields = { new DataField("ID", typeof(int), true), new DataField("ParentID", typeof(int), false), new DataField("Name", typeof(string), false) };

		internal Items(params DataCriteria[] criteria)
		{
			// All three are turned on so that saves may insert, update and delete.
			Additions_Allowed = Edits_Allowed = Deletions_Allowed = true;
			this.criteria = criteria;
		}

		/// <summary>
		/// Rows built by loads are of type Item.
		/// </summary>
		protected override Type GetMemberType()
		{
			return typeof(Item);
		}

		internal Item Add(int parentid, string name)
		{
			// NewRowID gives a temporary ID, which a save replaces with the database identity.
			Item row = new Item(NewRowID, parentid, name);
			Add(row);
			return row;
		}

		public bool SupportsOperation(OperationType operation)
		{
			return true;
		}

		public string DbObject()
		{
			return "Items";
		}

		public DataField[] Fields()
		{
			return fields;
		}

		public DataCriteria[] Criteria()
		{
			return criteria;
		}

		public CommandType ProcedureType
		{
			get { return CommandType.Text; }
		}

		/// <summary>
		/// Every value written back goes to id, whatever the field; a value that is not an int
		/// throws InvalidCastException.
		/// </summary>
		public void UpdateField(DataField field, object row, object value)
		{
			((Item)row).id = (int)value;
		}

		public object GetFieldValue(DataField field, object row)
		{
			// Looks up a non-public instance property named like the field, which matches ID,
			// ParentID and Name; any other field name finds no property and throws a
			// NullReferenceException.
			return typeof(Item).GetProperty(field.Field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(row, null);
		}

		public NetworkCredential Credentials
		{
			get { return Chain.Credentials; }
		}
	}

	[Serializable]
	class Item : DataRow
	{
		/// <summary>
		/// Left internal so Items.UpdateField can set the identity directly.
		/// </summary>
		internal int id;
		private int parentid;
		private string name;

		[Constructor(0)]
		internal Item(int id, int parentid, string name)
		{
			this.id = id;
			this.parentid = parentid;
			this.name = name;
		}

		protected override object GetID()
		{
			return id;
		}

		internal int ID
		{
			get { return id; }
		}

		internal int ParentID
		{
			get { return parentid; }
			// A cancelled changing event leaves the value as it is; otherwise the old value is
			// passed to OnChanged.
			set
			{
				DataRowChangingEventArgs e = RowChangingEvent(value);
				if (e.Cancel) return;
				object old = parentid;
				parentid = value;
				OnChanged(e, old);
			}
		}

		internal string Name
		{
			get { return name; }
			set
			{
				DataRowChangingEventArgs e = RowChangingEvent(value);
				if (e.Cancel) return;
				object old = name;
				name = value;
				OnChanged(e, old);
			}
		}
	}

	/// <summary>
	/// A test-local query on Items: one column in, the scalar result out.
	/// </summary>
	class ItemQuery : Procedure, ITableQuery
	{
		private OperationType operation;
		private string column;
		private object value;
		private DataCriteria[] criteria;
		private object result;

		private ItemQuery(OperationType operation, string column, object value, DataCriteria[] criteria) : base(Chain.Provider)
		{
			this.operation = operation;
			this.column = column;
			this.value = value;
			this.criteria = criteria;
		}

		/// <summary>
		/// The result stays null unless the connector calls UpdateField, so a read that matches
		/// nothing returns null.
		/// </summary>
		internal static object Run(OperationType operation, string column, object value, params DataCriteria[] criteria)
		{
			ItemQuery query = new ItemQuery(operation, column, value, criteria);
			query.Execute();
			return query.result;
		}

		public OperationType Operation
		{
			get { return operation; }
		}

		public DataCriteria[] Criteria()
		{
			return criteria;
		}

		public string DbObject()
		{
			return "Items";
		}

		public DataProcedureField[] Fields()
		{
			// The input field is named after the chosen column; the output is always called
			// Result.
			return new DataProcedureField[] { new DataProcedureField(column, typeof(string), false, ParameterDirection.Input), new DataProcedureField("Result", typeof(object), false, ParameterDirection.Output) };
		}

		public void UpdateField(DataProcedureField field, object value)
		{
			result = value;
		}

		/// <summary>
		/// The same value serves every input; reads and deletes pass null.
		/// </summary>
		public object GetFieldValue(DataProcedureField field)
		{
			return value;
		}

		public NetworkCredential Credentials
		{
			get { return Chain.Credentials; }
		}

		public CommandType ProcedureType
		{
			get { return CommandType.Text; }
		}
	}
}
