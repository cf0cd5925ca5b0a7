using System;
using System.Data;
using System.Net;

using Galnelin.Frameworks.N400005.Data;
using Galnelin.Interfaces.N200015;

namespace Galnelin.Executables.N10010.Policy
{
	/// <summary>
	/// Deletes clients with the rows that belong to them, one DELETE per table by client id.
	/// </summary>
	internal class Delete : Procedure, ITableQuery
	{
		/// <summary>
		/// Every table with a ClientID column; the clients come last.
		/// </summary>
		private static readonly string[] tables = { "Telephones", "Addresses", "ClientServices",
			"GroupRelationships", "Appointments", "Clients" };

		private string table;
		private object[] clientids;

		internal Delete() : base(Properties.DataProvider)
		{
		}

		internal void DeleteClients(int[] clientids)
		{
			this.clientids = Array.ConvertAll<int, object>(clientids, i => i);

			foreach (string t in tables)
			{
				table = t;
				Execute();
			}
		}

		#region ITableQuery Members

		public OperationType Operation
		{
			get { return OperationType.Delete; }
		}

		public DataCriteria[] Criteria()
		{
			return new DataCriteria[] { new DataCriteria("ClientID", typeof(int), clientids) };
		}

		public string DbObject()
		{
			return table;
		}

		public DataProcedureField[] Fields()
		{
			return new DataProcedureField[0];
		}

		public void UpdateField(DataProcedureField field, object value)
		{
		}

		public object GetFieldValue(DataProcedureField field)
		{
			return null;
		}

		public NetworkCredential Credentials
		{
			get { return Properties.DataCredentials; }
		}

		public CommandType ProcedureType
		{
			get { return CommandType.Text; }
		}

		#endregion
	}
}
