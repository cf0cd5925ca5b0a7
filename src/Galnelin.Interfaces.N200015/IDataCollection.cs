using System;
using System.Data;
using System.Net;

/// <summary>
/// Flags with powers of two, so allowed operations combine, e.g. Select|Update is 3.
/// Load and Read are Select, Create is Insert: Insert, Update and Delete keep the 4, 2 and 8 that
/// are the change levels of a table.
/// </summary>
[Serializable, Flags]
public enum OperationType
{
	Select=1,
	Update=2,
	Insert=4,
	Delete=8,
	Load=1,
	Read=1,
	Create=4,
	Execute=16
}

namespace Galnelin.Interfaces.N200015
{
	public interface IDataCollection
	{
		/// <summary>
		/// Takes a single flag or a combination of OperationType values.
		/// </summary>
		bool SupportsOperation(OperationType operation);
		string DbObject();
		DataField[] Fields();
		DataCriteria[] Criteria();
		CommandType ProcedureType
		{
			get;
		}
		/// <summary>
		/// Row is untyped; each implementation decides what a row object is.
		/// </summary>
		void UpdateField(DataField field, object row, object value);
		object GetFieldValue(DataField field, object row);
		NetworkCredential Credentials
		{
			get;
		}
	}

	public interface IDataProcedure
	{
		string DbObject();
		DataProcedureField[] Fields();
		void UpdateField(DataProcedureField field, object value);
		object GetFieldValue(DataProcedureField field);
		NetworkCredential Credentials
		{
			get;
		}
		CommandType ProcedureType
		{
			get;
		}
	}

	public interface ITableQuery : IDataProcedure
	{
		OperationType Operation
		{
			get;
		}
		DataCriteria[] Criteria();
	}
}
