namespace Galnelin.Data.N430008.Data {
	using System;
	using System.Data;
	using System.Net;
	using System.Text;

	using Galnelin.Interfaces.N200002;
	using Galnelin.Interfaces.N200015;

	/// <summary>
	/// Update class
	/// </summary>
	internal class DataUpdate : SQLBase {
		/// <summary>
		/// Fields
		/// </summary>
		private DataField[] fields;


		/// <summary>
		/// Create an instance of <see cref="DataUpdate"/>
		/// </summary>
		internal DataUpdate() {}

		protected override OperationType Operation {
			get {
				return OperationType.Update;
			}
		}

		/// <summary>
		/// Execute a query
		/// </summary>
		/// <param name="idt"><see cref="IDataTable">Table</see> to execute</param>
		/// <param name="ici"><see cref="NetworkCredential">Network credentials</see> for the connection</param>
		/// <param name="rows">Rows to update</param>
		private void ExecuteQuery(IDataTable idt, NetworkCredential ici, object[] rows) {
			DataField key = null;

			foreach (DataField df in fields) {
				if (df.IsKey) {
					key = df;
					break;
				}
			}

			if (key == null) {
				throw new InvalidOperationException("Primary key is null. Cannot specify record.");
			}
			int last = Array.FindLastIndex(fields, delegate(DataField df) { return !(df == key); });

			StringBuilder command = new StringBuilder();
			cmd = r.NewCommand();
			cmd.Connection = r.Connection(ici);
			cmd.CommandType = CommandType.Text;

			object value = null;
			foreach (object row in rows) {
				cmd.Parameters.Clear();
				cmd.CommandText = string.Empty;
				command.Remove(0, command.Length);

				command.Append("UPDATE ");
				command.Append(DbObject(idt));
				command.Append(" SET ");

				foreach (DataField df in fields) {
					// The key is excluded from SET and used only in WHERE, so a changed key value
					// cannot be written back this way.
					if (!(df == key)) {
						command.Append(r.FormatParameter(df.Field));
						command.Append("=");
						command.Append(r.ParameterMarker());
						if (r.UseNamedParameters()) {
							command.Append(df.Field);
						}
						// No ", " follows the last field set, even when the key comes after it.
						if (Array.IndexOf(fields, df) < last) {
							command.Append(", ");
						}

						value = GetFieldValue(idt, df, row);
						if (value == null) {
							value = DBNull.Value;
						}

						IDbDataParameter param = r.Parameter(ParameterDirection.Input, df.Field, df.DataType, value);
						cmd.Parameters.Add(param);
					}
				}

				command.Append(" WHERE ");
				// Every key field is matched, so a row of a composite key is told from the others
				// that share its first part. The key parameters are added last, so that they line
				// up with the WHERE markers when parameters bind by position.
				AppendKeys(r, cmd, command, idt, fields, key, row);
				cmd.CommandText = command.ToString();
				cmd.ExecuteNonQuery();
			}
		}

		internal override void Execute(Resources r, IDataSet ids) {
			this.r = r;

			foreach (IDataTable idt in ids.Collection()) {
				if (SupportsOperation(idt, Operation)) {
					idt.BeginDataOperation();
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
					idt.EndDataOperation();
				}
			}
		}
	}
}
