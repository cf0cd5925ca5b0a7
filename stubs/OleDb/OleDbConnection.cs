// Stands in for System.Data.OleDb's OleDbConnection, OleDbConnectionStringBuilder and OleDbException
// over the Microsoft Jet engine, which does not exist here: the database is an SQLite file, opened
// with Mono.Data.Sqlite.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>
	/// A Jet connection on an SQLite file: Data Source names the file, which must exist, and the
	/// Jet OLEDB:Database Password must equal the one kept in the file's JetPassword table.
	/// </summary>
	internal sealed class OleDbConnection : IDbConnection
	{
		private SqliteConnection sqlite;

		public string ConnectionString { get; set; }

		public int ConnectionTimeout
		{
			get { return 0; }
		}

		public string Database
		{
			get { return string.Empty; }
		}

		public ConnectionState State
		{
			get { return sqlite == null ? ConnectionState.Closed : sqlite.State; }
		}

		internal SqliteConnection Sqlite
		{
			get { return sqlite; }
		}

		public void Open()
		{
			// SQLite gets only the Data Source: it refuses a Jet key with an empty value, such as an
			// empty password. Unlike Jet, it would create a missing file.
			OleDbConnectionStringBuilder jet = new OleDbConnectionStringBuilder(ConnectionString);
			sqlite = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = (string)jet["Data Source"], FailIfMissing = true }.ConnectionString);
			sqlite.Open();
			SqliteCommand cmd = new SqliteCommand("SELECT Password FROM JetPassword", sqlite);
			object password = cmd.ExecuteScalar();
			cmd.Dispose();
			// The builder leaves out a key with an empty value: no password is the empty one.
			object given;
			jet.TryGetValue("Jet OLEDB:Database Password", out given);
			if(!object.Equals(password, given ?? string.Empty))
			{
				Close();
				throw new OleDbException("Not a valid password.");
			}
		}

		public void Close()
		{
			if(sqlite != null)
			{
				sqlite.Dispose();
				sqlite = null;
			}
		}

		public void Dispose()
		{
			Close();
		}

		public IDbTransaction BeginTransaction()
		{
			throw new NotSupportedException();
		}

		public IDbTransaction BeginTransaction(IsolationLevel il)
		{
			throw new NotSupportedException();
		}

		public void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException();
		}

		public IDbCommand CreateCommand()
		{
			throw new NotSupportedException();
		}
	}

	internal sealed class OleDbConnectionStringBuilder : DbConnectionStringBuilder
	{
		public OleDbConnectionStringBuilder(string connectionString)
		{
			ConnectionString = connectionString;
		}
	}

	/// <summary>
	/// Jet's error, with the code Jet gives a wrong password (E_FAIL).
	/// </summary>
	internal sealed class OleDbException : DbException
	{
		internal OleDbException(string message) : base(message, -2147467259)
		{
		}
	}
}
