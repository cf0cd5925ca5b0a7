using System;
using System.Data;
using System.Net;
using System.Reflection;
using Galnelin.Interfaces.N200015;

namespace Galnelin.Executables.N100003a.Data
{
	/// <summary>
	/// Base of the Courier's tables: one table of the database read with the given fields and
	/// criteria. The key field comes first; the rows' properties are named as the fields.
	/// </summary>
	internal abstract class TypedTable : Galnelin.Frameworks.N400005.Data.DataTable, IDataCollection
	{
		private string dbobject;
		private Type rowtype;
		private DataField[] fields;
		private DataCriteria[] criteria;

		/// <summary>
		/// Null criteria load every row.
		/// </summary>
		protected TypedTable(string dbobject, Type rowtype, DataField[] fields, DataCriteria[] criteria)
		{
			this.dbobject = dbobject;
			this.rowtype = rowtype;
			this.fields = fields;
			this.criteria = criteria;
		}

		protected override Type GetMemberType()
		{
			return this.rowtype;
		}

		#region IDataCollection Members

		/// <summary>
		/// Every table loads; inserts, updates and deletes follow what the table allows.
		/// </summary>
		public bool SupportsOperation(OperationType operation)
		{
			switch (operation)
			{
				case OperationType.Insert: return this.AllowAdditions;
				case OperationType.Update: return this.AllowEdits;
				case OperationType.Delete: return this.AllowDeletions;
				default: return true;
			}
		}

		public string DbObject()
		{
			return this.dbobject;
		}

		public DataField[] Fields()
		{
			return this.fields;
		}

		public DataCriteria[] Criteria()
		{
			return this.criteria;
		}

		public CommandType ProcedureType
		{
			get { return CommandType.Text; }
		}

		/// <summary>
		/// Called only with the identity the database gave an inserted row.
		/// </summary>
		public void UpdateField(DataField field, object row, object value)
		{
			((TypedRow)row).ID = Convert.ToInt32(value);
		}

		public object GetFieldValue(DataField field, object row)
		{
			return row.GetType().GetProperty(field.Field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(row, null);
		}

		public NetworkCredential Credentials
		{
			get { return Resources.dProvider.Credentials; }
		}

		#endregion
	}
}
