/*
 * Runs an IProcedure against a database through the Resources object kept in the inherited field
 * r, building each command in the inherited field cmd. Execute stores r, unwraps the procedure to
 * IDataProcedure and picks a path from its ProcedureType. The stored-procedure path binds one
 * parameter per field, executes, then copies output parameter values back into the fields. The
 * text path builds SELECT, INSERT, UPDATE or DELETE text from the input fields, adds a WHERE
 * clause from the criteria, and writes a scalar result into the first non-input field. Execute
 * must set r before either path runs, and cmd is replaced and disposed on each run.
 */
using Galnelin.Interfaces.N200002;
using System;
using System.Data;
using Galnelin.Interfaces.N200015;
using System.Net;
using System.Collections.Generic;
using System.Text;

namespace Galnelin.Data.N430008.Data
{
    internal class Procedure : OperationBase
    {
        internal Procedure() : base()
        {
        }

        /// <summary>
        /// Every helper below unwraps through BaseObject and this cast, so a base object that does
        /// not implement IDataProcedure throws InvalidCastException.
        /// </summary>
        private IDataProcedure ConvertObject(IProcedure procedure)
        {
            return (IDataProcedure)procedure.BaseObject();
        }

        private string DbObject(IProcedure procedure)
        {
            IDataProcedure procedureObj = this.ConvertObject(procedure);
            return procedureObj.DbObject();
        }

        private DataProcedureField[] Fields(IProcedure procedure)
        {
            IDataProcedure procedureObj = this.ConvertObject(procedure);
            return procedureObj.Fields();
        }

        private void UpdateField(IProcedure procedure, DataProcedureField field, object value)
        {
            IDataProcedure procedureObj = this.ConvertObject(procedure);
            procedureObj.UpdateField(field, value);
        }

        private object GetFieldValue(IProcedure procedure, DataProcedureField field)
        {
            IDataProcedure procedureObj = this.ConvertObject(procedure);
            return procedureObj.GetFieldValue(field);
        }

        private NetworkCredential Credentials(IProcedure procedure)
        {
            IDataProcedure procedureObj = this.ConvertObject(procedure);
            return procedureObj.Credentials;
        }

        /// <summary>
        /// The command text is the procedure's database object name, and every field becomes a
        /// parameter carrying its current value with the field's direction and type.
        /// </summary>
        private void ExecuteProcedure(IProcedure procedure) 
        {
            DataProcedureField[] fields;

            fields = this.Fields(procedure);
            this.cmd = this.r.NewCommand(); 
            this.cmd.CommandText = this.DbObject(procedure);
            foreach (DataProcedureField field in fields)
            { 
                IDbDataParameter param = 
                    this.r.Parameter(field.Direction, field.Field, field.DataType, this.GetFieldValue(procedure, field));
                this.cmd.Parameters.Add(param);
            }
            this.cmd.CommandType = CommandType.StoredProcedure;
            this.cmd.Connection = this.r.Connection(this.Credentials(procedure));
            // Any returned scalar is discarded, so results reach the caller only through output
            // parameters.
            this.cmd.ExecuteScalar(); // Ignore results
             
            // Each field is matched to a parameter whose direction is exactly Output and whose
            // name, minus its first character, equals the field name under a case-sensitive
            // compare. For example, "@Total" matches field "Total". InputOutput and ReturnValue
            // parameters are never read back.
            foreach (DataProcedureField field in fields)
            { 
                foreach (IDbDataParameter param in this.cmd.Parameters)
                {
                    if (param.Direction == ParameterDirection.Output && string.Compare(field.Field, param.ParameterName.Substring(1)) == 0)
                    {
                        // The raw provider value is converted to the field's declared type before
                        // it is stored on the procedure object.
                        object val = this.TypeConverter(param.Value, field.DataType);
                        this.UpdateField(procedure, field, val);
                        break;
                    }
                }
            }
            this.cmd.Dispose(); 
        }
        /// <summary>
        /// Fields with Input direction supply the columns and values. Every other field counts as a
        /// result, but only the first one is used, to receive the scalar from Create or Read.
        /// </summary>
        private void ExecuteQuery(IProcedure procedure) 
        {
            DataProcedureField[] fields;
            List<DataProcedureField> parameters = new List<DataProcedureField>();
            List<DataProcedureField> results = new List<DataProcedureField>();
            object valObj = null;

            fields = this.Fields(procedure); 
            foreach (DataProcedureField field in fields)
            {
                if (field.Direction == ParameterDirection.Input)
                {
                    parameters.Add(field);
                }
                else
                {
                    results.Add(field);
                }
            }
            this.cmd = this.r.NewCommand();

            // The same base object is later cast to IDataProcedure, so it must implement both
            // interfaces.
            ITableQuery query = (ITableQuery)procedure.BaseObject();
            StringBuilder ddl = new StringBuilder();

            switch (query.Operation)
            {
                // Read only lists the input columns, formatted by r, and binds no values. For
                // example, fields A and B on table T give "SELECT A, B FROM T" before any
                // formatting r applies.
                case OperationType.Read:
                    ddl.Append("SELECT ");
                    foreach (DataProcedureField field in parameters)
                    {
                        ddl.Append(this.r.FormatParameter(field.Field));
                        if (parameters.IndexOf(field) < parameters.Count - 1)
                        {
                            ddl.Append(", ");
                        }
                    }
                    ddl.Append(" FROM ");
                    ddl.Append(this.DbObject(procedure));
                    break;

                // Create writes the column list, then one marker per column in the same order. A
                // marker is ParameterMarker followed by the field name only when named parameters
                // are on, for example "@A" rather than a bare positional marker. Parameters are
                // added in that order, which positional markers rely on.
                case OperationType.Create:
                    ddl.Append("INSERT INTO ");
                    ddl.Append(this.DbObject(procedure));
                    ddl.Append(" (");
                    foreach (DataProcedureField field in parameters)
                    {
                        ddl.Append(this.r.FormatParameter(field.Field));
                        if (parameters.IndexOf(field) < parameters.Count - 1)
                        {
                            ddl.Append(", ");
                        }
                    }
                    ddl.Append(" ) VALUES (");
                    foreach (DataProcedureField field in parameters)
                    {
                        ddl.Append(this.r.ParameterMarker());
                        if (this.r.UseNamedParameters())
                        {
                            ddl.Append(field.Field);
                        }
                        if (parameters.IndexOf(field) < parameters.Count - 1)
                        {
                            ddl.Append(", ");
                        }

                        valObj = ((IDataProcedure)query).GetFieldValue(field);
                        // A null field value is sent as DBNull.Value, so the column is set to SQL
                        // NULL.
                        if (valObj == null)
                        {
                            valObj = DBNull.Value;
                        }
                        IDbDataParameter param =
                            this.r.Parameter(ParameterDirection.Input, field.Field, field.DataType, valObj);
                        this.cmd.Parameters.Add(param);
                    }
                    ddl.Append(")");
                    break;

                // Update emits "column=marker" pairs for the input fields. If there are no
                // criteria, no WHERE clause is added and the statement applies to every row.
                case OperationType.Update:
                    ddl.Append("UPDATE ");
                    ddl.Append(this.DbObject(procedure));
                    ddl.Append(" SET ");
                    foreach (DataProcedureField field in parameters)
                    {
                        ddl.Append(this.r.FormatParameter(field.Field));
                        ddl.Append("=");
                        ddl.Append(this.r.ParameterMarker());
                        if (this.r.UseNamedParameters())
                        {
                            ddl.Append(field.Field);
                        }
                        if (parameters.IndexOf(field) < parameters.Count - 1)
                        {
                            ddl.Append(", ");
                        }

                        valObj = ((IDataProcedure)query).GetFieldValue(field);
                        if (valObj == null)
                        {
                            valObj = DBNull.Value;
                        }
                        IDbDataParameter param =
                            this.r.Parameter(ParameterDirection.Input, field.Field, field.DataType, valObj);
                        this.cmd.Parameters.Add(param);
                    }
                    break;

                // Delete has no field list. Without criteria it likewise removes every row of the
                // object.
                case OperationType.Delete:
                    ddl.Append("DELETE FROM ");
                    ddl.Append(this.DbObject(procedure));
                    ddl.Append(" ");
                    break;

                case OperationType.Execute:
                    break;
            }
            // Criterion parameters are added after any VALUES or SET parameters, so the binding
            // order matches their order in the text. Each value binds its own parameter under the
            // criterion's field name.
            DataCriteria[] criteria = query.Criteria();
            if (criteria != null && criteria.Length > 0)
            {
                ddl.Append(" WHERE ");
                ddl.Append("(");
                // Values within one criterion are joined by OR, and criteria are joined by AND.
                // For example, A in (1,2) and B=3 gives "(((A=@A) OR (A=@A)) AND ((B=@B)))".
                foreach (DataCriteria criterion in criteria)
                {
                    // A criterion with an empty Values array appends "()", which leaves malformed
                    // SQL.
                    ddl.Append("(");
                    object[] vals = criterion.Values;
                    for (int i = 0; i < vals.Length; i++)
                    {
                        object val = vals[i];
                        ddl.Append("(");
                        ddl.Append(this.r.FormatParameter(criterion.Field));
                        ddl.Append("=");
                        ddl.Append(this.r.ParameterMarker());
                        if (this.r.UseNamedParameters())
                        {
                            ddl.Append(criterion.Field);
                        }
                        ddl.Append(")");

                        if (val == null)
                        {   // Null values cannot be added to list of parameters
                            valObj = DBNull.Value;
                        }
                        else
                        {
                            valObj = val;
                        }
                        IDbDataParameter param =
                             this.r.Parameter(ParameterDirection.Input, criterion.Field, criterion.DataType, valObj);
                        this.cmd.Parameters.Add(param);
                        if (i < vals.Length - 1)
                        {
                            ddl.Append(" OR "); // NOTE: assume criterion values connected by OR
                        }
                    }
                    ddl.Append(")");
                    if (Array.IndexOf(criteria, criterion) < criteria.Length - 1)
                    {
                        ddl.Append(" AND "); // NOTE: criteria connected by AND
                    }
                }
                ddl.Append(")");
            }
            // The statement is sent as plain text. Every value travels as a bound parameter, while
            // the column and object names are placed into the text directly.
            this.cmd.CommandText = ddl.ToString();
            this.cmd.CommandType = CommandType.Text;
            this.cmd.Connection = this.r.Connection(this.Credentials(procedure));
            // For Create and Read, the scalar is whatever the provider returns as the first column
            // of the first row, which may be null. It is written to the first result field only
            // when one exists. Update and Delete ignore the affected-row count.
            if (query.Operation == OperationType.Create || query.Operation == OperationType.Read)
            {
                valObj = this.cmd.ExecuteScalar();
                if (results.Count > 0)
                {
                    DataProcedureField field = results[0];
                    this.UpdateField(procedure, field, valObj);
                }
            }
            else
            {
                this.cmd.ExecuteNonQuery();
            }
            this.cmd.Dispose();
        }

        /// <summary>
        /// r must be stored before dispatch because both execution paths read it. Any ProcedureType
        /// other than StoredProcedure or Text, such as TableDirect, does nothing and raises no
        /// error.
        /// </summary>
        internal void Execute(Resources r, IProcedure procedure) 
        {
            this.r = r;
            IDataProcedure procedureObj = this.ConvertObject(procedure);
            switch (procedureObj.ProcedureType)
            {
                case CommandType.StoredProcedure:
                    this.ExecuteProcedure(procedure);
                    break;
                case CommandType.Text:  // Table query
                    this.ExecuteQuery(procedure);
                    break;
                default:
                    break;
            }
        }
    }
}
