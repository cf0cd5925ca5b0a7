// Stands in for System.Data.OleDb's OleDbCommand and OleDbParameterCollection over the Microsoft
// Jet engine, which does not exist here: the commands run on SQLite through Mono.Data.Sqlite.
using System.Collections;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>
	/// Runs Jet SQL on the connection's SQLite file. The command type is only kept: no stored
	/// procedures run here.
	/// </summary>
	internal sealed class OleDbCommand : IDbCommand
	{
		private SqliteCommand statement;
		private OleDbParameterCollection parameters = new OleDbParameterCollection();

		public IDbConnection Connection { get; set; }
		public IDbTransaction Transaction { get; set; }
		public string CommandText { get; set; }
		public int CommandTimeout { get; set; }
		public CommandType CommandType { get; set; }
		public UpdateRowSource UpdatedRowSource { get; set; }

		public IDataParameterCollection Parameters
		{
			get { return parameters; }
		}

		private SqliteCommand Statement()
		{
			Dispose();
			// SQLite's last_insert_rowid() is, like Jet's @@IDENTITY, kept per connection.
			statement = new SqliteCommand(CommandText.Replace("@@IDENTITY", "last_insert_rowid()"), ((OleDbConnection)Connection).Sqlite);
			foreach(IDataParameter p in parameters)
			{
				// Jet binds the ? markers by position whatever the names; SQLite does so for
				// parameters without a name.
				statement.Parameters.Add(new SqliteParameter { Value = p.Value });
			}
			return statement;
		}

		public int ExecuteNonQuery()
		{
			return Statement().ExecuteNonQuery();
		}

		public IDataReader ExecuteReader()
		{
			return Statement().ExecuteReader();
		}

		public IDataReader ExecuteReader(CommandBehavior behavior)
		{
			return Statement().ExecuteReader(behavior);
		}

		public object ExecuteScalar()
		{
			object value = Statement().ExecuteScalar();
			// Jet's integers, @@IDENTITY among them, are Int32; SQLite's are Int64.
			return value is long ? Convert.ToInt32(value) : value;
		}

		public IDbDataParameter CreateParameter()
		{
			return new OleDbParameter();
		}

		public void Prepare()
		{
		}

		public void Cancel()
		{
		}

		public void Dispose()
		{
			if(statement != null)
				statement.Dispose();
		}
	}

	/// <summary>
	/// The parameters in marker order; they have no lookup by name, as they bind by position.
	/// </summary>
	internal sealed class OleDbParameterCollection : ArrayList, IDataParameterCollection
	{
		object IDataParameterCollection.this[string name]
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		bool IDataParameterCollection.Contains(string name)
		{
			throw new NotSupportedException();
		}

		int IDataParameterCollection.IndexOf(string name)
		{
			throw new NotSupportedException();
		}

		void IDataParameterCollection.RemoveAt(string name)
		{
			throw new NotSupportedException();
		}
	}
}
