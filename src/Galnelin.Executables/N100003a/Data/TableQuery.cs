using System;
using System.Data;
using System.Net;
using Galnelin.Frameworks.N400005.Data;
using Galnelin.Interfaces.N200015;

namespace Galnelin.Executables.N100003a.Data
{
	/// <summary>
	/// Base of the Courier's look-ups: reads one column of the row with a given key. A query gives
	/// back a single value, so each column is one read.
	/// </summary>
	internal abstract class TableQuery : Procedure, ITableQuery
	{
		private string dbobject;
		private string key;
		private int id;
		private string column;
		private object value;

		protected TableQuery(string dbobject, string key) : base(Resources.dProvider)
		{
			this.dbobject = dbobject;
			this.key = key;
		}

		/// <summary>
		/// The column's value in the row whose key is id; null when there is no such row.
		/// </summary>
		protected object Read(int id, string column)
		{
			this.id = id;
			this.column = column;
			this.value = null;
			this.Execute();
			return this.value;
		}

		#region ITableQuery Members

		public OperationType Operation
		{
			get { return OperationType.Read; }
		}

		public DataCriteria[] Criteria()
		{
			return new DataCriteria[] { new DataCriteria(this.key, typeof(int), new object[] { this.id }) };
		}

		public string DbObject()
		{
			return this.dbobject;
		}

		/// <summary>
		/// The input field is the column selected; the output field receives its value.
		/// </summary>
		public DataProcedureField[] Fields()
		{
			return new DataProcedureField[] {
				new DataProcedureField(this.column, typeof(object), false, ParameterDirection.Input),
				new DataProcedureField(this.column, typeof(object), false, ParameterDirection.Output) };
		}

		public void UpdateField(DataProcedureField field, object value)
		{
			this.value = value;
		}

		/// <summary>
		/// A read sends no field values.
		/// </summary>
		public object GetFieldValue(DataProcedureField field)
		{
			return null;
		}

		public NetworkCredential Credentials
		{
			get { return Resources.dProvider.Credentials; }
		}

		public CommandType ProcedureType
		{
			get { return CommandType.Text; }
		}

		#endregion
	}
}
