// Stands in for System.Data.OleDb's OleDbParameter and OleDbType over the Microsoft Jet engine,
// which does not exist here: OleDbCommand binds each value on SQLite as the type it has.
namespace System.Data.OleDb
{
	internal sealed class OleDbParameter : IDbDataParameter
	{
		public OleDbType OleDbType { get; set; }
		public DbType DbType { get; set; }
		public ParameterDirection Direction { get; set; }
		public string ParameterName { get; set; }
		public string SourceColumn { get; set; }
		public DataRowVersion SourceVersion { get; set; }
		public object Value { get; set; }
		public byte Precision { get; set; }
		public byte Scale { get; set; }
		public int Size { get; set; }

		public bool IsNullable
		{
			get { return true; }
		}
	}

	/// <summary>
	/// The Jet types MSAccessDriver names, with their OLE DB values.
	/// </summary>
	internal enum OleDbType
	{
		SmallInt = 2,
		Integer = 3,
		Single = 4,
		Double = 5,
		Date = 7,
		Boolean = 11,
		UnsignedTinyInt = 17,
		Numeric = 131,
		VarWChar = 202
	}
}
