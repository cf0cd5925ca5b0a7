namespace Galnelin.Data.N430008.Data {
	using System;
	using System.Data;
	using System.Net;
	using System.Text;

	using Galnelin.Interfaces.N200002;
	using Galnelin.Interfaces.N200015;

	/// <summary>
	/// Operation base
	/// </summary>
	internal abstract class OperationBase {
		/// <summary>
		/// Resources
		/// </summary>
		protected Resources r;
		/// <summary>
		/// Database Command
		/// </summary>
		protected IDbCommand cmd;

		/// <summary>
		/// Create an instance of <see cref="OperationBase"/>
		/// </summary>
		internal OperationBase() {}

		/// <summary>
		/// Type conversion for .Net and database queries
		/// </summary>
		/// <param name="value">Converted value</param>
		/// <param name="systemtype">Converted type</param>
		/// <returns>Correctly converted value</returns>
		protected object TypeConverter(object value, Type systemtype) {
			// A database null becomes the type's blank value, for example 0 for Int32 or
			// string.Empty for String, instead of DBNull.
			if (value == DBNull.Value) {
				return CreateType(systemtype);
			}
			Type from = value.GetType();
			// When the types already match, the value is returned as it is, without going through
			// ChangeType.
			if (from.Equals(systemtype)) {
				return value;
			}
			// Throws InvalidCastException or FormatException when the value cannot be converted;
			// RunCommand reports the FormatException case with a hint.
			return Convert.ChangeType(value, systemtype);
		}

		/// <summary>
		/// Create a blank type based on current runtime
		/// </summary>
		/// <param name="t">.Net runtime type</param>
		/// <returns>Blank version of the value</returns>
		protected object CreateType(Type t) {
			// These are the blank values used for database nulls; DateTime gives DateTime.MinValue
			// rather than null.
			switch(Type.GetTypeCode(t)) {
				case TypeCode.Boolean:
					return false;
				case TypeCode.Byte:
					return (byte) 0;
				case TypeCode.Char:
					return (char) 0;
				case TypeCode.DateTime:
					return DateTime.MinValue;
				case TypeCode.Decimal:
					return new Decimal();
				case TypeCode.Double:
					return (double) 0;
				case TypeCode.Int16:
					return (short) 0;
				case TypeCode.Int32:
					return (int) 0;
				case TypeCode.Int64:
					return (long) 0;
				case TypeCode.SByte:
					return (sbyte) 0;
				case TypeCode.Single:
					return (float) 0;
				case TypeCode.String:
					return string.Empty;
				case TypeCode.UInt16:
					return (ushort) 0;
				case TypeCode.UInt32:
					return (uint) 0;
				case TypeCode.UInt64:
					return (ulong) 0;
				default:
					// Types not listed here, such as Guid or byte arrays, get null.
					return null;
			}
		}
	}

	/// <summary>
	/// SQL Base class
	/// </summary>
	internal abstract class SQLBase : OperationBase {
		/// <summary>
		/// Operation level
		/// </summary>
		protected abstract OperationType Operation {
			get;
		}
		/// <summary>
		/// Execute the operation
		/// </summary>
		/// <param name="r"></param>
		/// <param name="ids"></param>
		internal abstract void Execute(Resources r, IDataSet ids);

		/// <summary>
		/// Create an instance of <see cref="SQLBase"/>
		/// </summary>
		internal SQLBase() {}

        private IDataCollection ConvertObject(IDataTable table) {
            // The table's BaseObject must implement IDataCollection, otherwise the cast throws
            // InvalidCastException.
            return (IDataCollection) table.BaseObject();
        }

		/// <summary>
		/// Determines whether an <see cref="OperationType">operation</see> is supported
		/// </summary>
		/// <param name="table"><see cref="IDataTable">Collection to test</see></param>
		/// <param name="level"><see cref="OperationType">Operation</see> to test</param>
		/// <returns></returns>
		protected bool SupportsOperation(IDataTable table, OperationType level) {
            return ConvertObject(table).SupportsOperation(level);
		}

		/// <summary>
		/// Returns the name of the object in the database
		/// </summary>
		/// <param name="table">Collection</param>
		/// <returns>Name of object in current driver</returns>
		protected string DbObject(IDataTable table) {
			return ConvertObject(table).DbObject();
		}

		/// <summary>
		/// Return the <see cref="DataField">fields</see> belonging to a <see cref="IDataTable">data table</see>
		/// </summary>
		/// <param name="table">collection</param>
		/// <returns><see cref="DataField">Field</see> collection.</returns>
		protected DataField[] Fields(IDataTable table) {
			return ConvertObject(table).Fields();
		}

		/// <summary>
		/// Return the <see cref="DataCriteria">criteria</see> belonging to a <see cref="IDataTable">data table</see>
		/// </summary>
		/// <param name="table">Collection</param>
		/// <returns><see cref="DataCriteria">Criteria</see> collection.</returns>
		protected DataCriteria[] Criteria(IDataTable table) {
            return ConvertObject(table).Criteria();
		}


		/// <summary>
		/// Return the <see cref="CommandType">procedure type</see> belonging to a <see cref="IDataTable">data table</see>
		/// </summary>
		/// <param name="table">Collection</param>
		/// <returns><see cref="CommandType">Procedure type</see>.</returns>
		protected CommandType ProcedureType(IDataTable table) {
			return ConvertObject(table).ProcedureType;
		}

		/// <summary>
		/// Update a field
		/// </summary>
		/// <param name="table">Collection</param>
		/// <param name="field"><see cref="DataField">Field</see></param>
		/// <param name="row">Data row</param>
		/// <param name="originalid">Original value of the field</param>
		/// <param name="currentid">Value of field to update</param>
		protected void UpdateField(IDataTable table, DataField field, object row, object originalid, object currentid) {
			// Writes the new value into the row first and then lets the table re-key it from the
			// old value to the new one.
			ConvertObject(table).UpdateField(field, row, currentid);
			table.UpdatePrimary(originalid, currentid);
		}

		/// <summary>
		/// Returns the value of a field of a <see cref="IDataTable.Contents">row</see>
		/// </summary>
		/// <param name="table"><see cref="IDataTable">Collection</see></param>
		/// <param name="field"><see cref="DataField">Field</see></param>
		/// <param name="row"><see cref="IDataTable.Contents">Data Row</see></param>
		/// <returns>Value of field</returns>
		protected object GetFieldValue(IDataTable table, DataField field, object row) {
			return ConvertObject(table).GetFieldValue(field, row);
		}

		/// <summary>
		/// Appends the match of every key field of a row, as in "(A=@A) AND (B=@B)" when the driver
		/// uses named parameters with the "@" marker, and adds their parameters in that order
		/// </summary>
		/// <param name="key">The first key field</param>
		protected void AppendKeys(Resources r, IDbCommand cmd, StringBuilder command, IDataTable table, DataField[] fields, DataField key, object row) {
			command.Append("(");
			foreach (DataField field in fields) {
				if (!field.IsKey) {
					continue;
				}
				if (!(field == key)) {
					command.Append(") AND (");
				}
				command.Append(r.FormatParameter(field.Field));
				command.Append("=");
				command.Append(r.ParameterMarker());
				if (r.UseNamedParameters()) {
					command.Append(field.Field);
				}
				cmd.Parameters.Add(r.Parameter(ParameterDirection.Input, field.Field, field.DataType, GetFieldValue(table, field, row)));
			}
			command.Append(")");
		}

		protected NetworkCredential Credentials(IDataTable table) {
			return ConvertObject(table).Credentials;
		}

		/// <summary>
		/// Create an instance of the <see cref="SQLBase">Operation</see>
		/// </summary>
		/// <param name="operation"></param>
		/// <returns></returns>
		internal static SQLBase Create(OperationType operation) {
			switch(operation) {
				case OperationType.Insert:
					return new DataInsert();
				case OperationType.Update:
					return new DataUpdate();
				case OperationType.Delete:
					return new DataDelete();
				case OperationType.Load:
					return new DataSelect();
				default:
					// Unknown operations give null, which makes RunCommand fail with a
					// NullReferenceException.
					return null;
			}
		}
	}
}
