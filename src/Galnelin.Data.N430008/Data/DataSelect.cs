/*
 * Loads rows from the database into each table of a data set that supports loading. Execute takes
 * each such table and reads its fields into the shared fields array. It then builds either a text
 * SELECT or a stored procedure call into the inherited command and reads the results through
 * ProcessRows, which converts every column and hands the values to the table as a new row. The
 * fields must be read before the command is built, because both builders and ProcessRows index
 * into them.
 */
namespace Galnelin.Data.N430008.Data {
	using System;
	using System.Data;
	using System.Text;

	using Galnelin.Interfaces.N200002;
	using Galnelin.Interfaces.N200015;

	/// <summary>
	/// Select class
	/// </summary>
	internal class DataSelect : SQLBase {
		/// <summary>
		/// Fields
		/// </summary>
		private DataField[] fields;

		/// <summary>
		/// Create an instance of <see cref="DataSelect"/>
		/// </summary>
		internal DataSelect() {}

		protected override OperationType Operation {
			get {
				return OperationType.Load;
			}
		}

		private void CreateProcedure(IDataTable idt) {
			cmd.CommandText = DbObject(idt);
			cmd.CommandType = CommandType.StoredProcedure;
			if (fields.Length > 0) {
				foreach (DataField df in fields) {
					IDbDataParameter param = r.Parameter(ParameterDirection.Input, df.Field, df.DataType, GetFieldValue(idt, df, null));
					cmd.Parameters.Add(param);
				}
			}
		}

		private void CreateQuery(IDataTable idt) {
			StringBuilder command = new StringBuilder();
			command.Append("SELECT ");

			foreach(DataField df in fields) {
				command.Append(r.FormatParameter(df.Field));
				if (Array.IndexOf(fields, df) < fields.Length-1) {
					command.Append(", ");
				}
			}

			command.Append(" FROM ");
			command.Append(DbObject(idt));
			
			DataCriteria[] criteria = Criteria(idt);
			object value = null;
			if (criteria != null && criteria.Length > 0) {
				command.Append(" WHERE ");
				command.Append("(");
				foreach (DataCriteria dc in criteria) {
					command.Append("(");
					object[] vals = dc.Values;
					// Values of one criterion are joined with OR and criteria with AND; with
					// marker @, named parameters and unchanged names, criteria ClientID {1, 2} and
					// Status {3} give WHERE (((ClientID=@ClientID) OR (ClientID=@ClientID)) AND
					// ((Status=@Status))) and add three parameters in that order.
					for (int ic=0; ic<vals.Length; ic++) {
						object v = vals[ic];
						command.Append("(");
						command.Append(r.FormatParameter(dc.Field));
						command.Append("=");
						command.Append(r.ParameterMarker());
						if (r.UseNamedParameters()) {
							command.Append(dc.Field);
						}
						command.Append(")");

						// A null criterion value is sent as DBNull.Value.
						if (v == null) {
							value = DBNull.Value;
						} else {
							value = v;
						}
						IDbDataParameter param = r.Parameter(ParameterDirection.Input, dc.Field, dc.DataType, value);
						cmd.Parameters.Add(param);
						if (ic < vals.Length-1) {
							command.Append(" OR ");
						}
					}
					command.Append(")");

					if (Array.IndexOf(criteria, dc) < criteria.Length-1) {
						command.Append(" AND ");
					}
				}
				command.Append(")");
			}
			cmd.CommandText = command.ToString();
			Console.WriteLine(cmd.CommandText);
			foreach (IDbDataParameter param in cmd.Parameters) {
				Console.WriteLine(string.Format("	Parameter {0}, {1}, {2}", param.ParameterName, param.DbType.ToString(), param.Value.ToString()));
			}
			Console.WriteLine();
			cmd.CommandType = CommandType.Text;
		}

		private void ProcessRows(IDataReader reader, IDataTable idt) {

			object[] values = new object[reader.FieldCount];
			while (reader.Read()) {
				for (int i=0; i<reader.FieldCount; i++) {
					// Column i is converted to the type of fields[i], so result columns must come
					// in field order; the SELECT lists them that way, and a stored procedure must
					// return them so. DBNull becomes that type's blank value.
					values[i] = TypeConverter(reader[i], fields[i].DataType);
				}
				idt.CreateRow(values);
			}
		}


		internal override void Execute(Resources r, IDataSet ids) {
			this.r = r;

			foreach (IDataTable idt in ids.Collection()) {
				if (SupportsOperation(idt, Operation)) {
					// NewCommand disposes the previous table's command before making this one.
					cmd = r.NewCommand();
					bool execute_select = false;
					idt.BeginDataOperation();

					fields = Fields(idt);
					if (fields != null && fields.Length > 0) {
						execute_select = true;
						CommandType ct = ProcedureType(idt);
						switch(ct) {
							case CommandType.Text:
								CreateQuery(idt);
								break;
							case CommandType.StoredProcedure:
								CreateProcedure(idt);
								break;
						}

						if (execute_select) {
							// Resources keeps the first connection it opens, so later tables reuse
							// it whatever their credentials.
							cmd.Connection = r.Connection(Credentials(idt));

							IDataReader reader = cmd.ExecuteReader();
							ProcessRows(reader, idt);
							reader.Close();
						}
					}
					idt.EndDataOperation();
				}
			}
		}
	}
}
