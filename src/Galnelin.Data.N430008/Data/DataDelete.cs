namespace Galnelin.Data.N430008.Data {
	using System;
	using System.Data;
	using System.Net;
	using System.Text;

	using Galnelin.Interfaces.N200002;
	using Galnelin.Interfaces.N200015;

	/// <summary>
	/// Delete class
	/// </summary>
	internal class DataDelete : SQLBase {
		/// <summary>
		/// Fields
		/// </summary>
		private DataField[] fields;

		/// <summary>
		/// Create an instance of <see cref="DataDelete"/>
		/// </summary>
		internal DataDelete() {}

		protected override OperationType Operation {
			get {
				return OperationType.Delete;
			}
		}

		/// <summary>
		/// Execute a query
		/// </summary>
		/// <param name="idt"><see cref="IDataTable">Table</see> to execute</param>
		/// <param name="ici"><see cref="NetworkCredential">Network credentials</see> for the connection</param>
		/// <param name="rows">Array of rows to delete</param>
		private void ExecuteQuery(IDataTable idt, NetworkCredential ici, object[] rows) {

			// locate a key
			DataField key = null;

			foreach (DataField field in fields) {
				if (field.IsKey) {
					key = field;
					break;
				}
			}

			if (key == null) {
				throw new InvalidOperationException("Primary key is null. Cannot specify record.");
			}

			StringBuilder command = new StringBuilder();
			cmd = r.NewCommand();
			cmd.Connection = r.Connection(ici);
			cmd.CommandType = CommandType.Text;

			foreach (object row in rows) {
				// Parameters and text are rebuilt for each row on the one command and connection.
				cmd.Parameters.Clear();
				cmd.CommandText = string.Empty;
				command.Remove(0, command.Length);

				command.Append("DELETE FROM ");
				command.Append(DbObject(idt));
				command.Append(" WHERE ");
				// Every key field of a composite key is matched.
				AppendKeys(r, cmd, command, idt, fields, key, row);

				cmd.CommandText = command.ToString();
				cmd.ExecuteNonQuery();
			}
		}

		internal override void Execute(Resources r, IDataSet ids) {
			this.r = r;

			IDataTable[] tables = ids.Collection();
			// Tables are walked in reverse order so that dependent rows listed later are deleted
			// before their parents.
			Array.Reverse(tables);
			
			foreach (IDataTable idt in tables) {
				if (SupportsOperation(idt, Operation)) {
					idt.BeginDataOperation();
					// The change mask is simply the numeric value of the operation enum.
					object[] rows = idt.GetChanges((int) Operation);
					if (rows.Length > 0) {
						fields = Fields(idt);
						if (fields != null && fields.Length > 0) {
							CommandType ct = ProcedureType(idt);
							switch(ct) {
								case CommandType.Text:
									this.ExecuteQuery(idt, Credentials(idt), rows);
									break;
								case CommandType.StoredProcedure:
									throw new InvalidOperationException("Stored procedure support not available");
							}
						}
					}
					// Not reached when an exception is thrown, so an operation left begun stays
					// open on failure.
					idt.EndDataOperation();
				}
			}
		}
	}
}
