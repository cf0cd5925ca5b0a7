/*
 * Implements IDbQuery over an OleDb Jet connection whose data source comes from the registry.
 * Callers set ApplicationKey first, call Connection to get the shared connection, build commands
 * and positional parameters here, and read LastIdentity on that same connection. Close or Dispose
 * releases the connection, and TryLogin swaps it out and then puts it back. The connection string
 * is built only once per process, because the initialized flag is static.
 */
using System;
using System.Data;
using System.Data.OleDb;
using Microsoft.Win32;
using Galnelin.Interfaces.N200013;

namespace Galnelin.Data.N430010
{
	/// <summary>
	/// Opens a password-protected Access database located through the registry, and holds one
	/// connection at a time; TryLogin tests the credentials on a connection of its own.
	/// </summary>
	public sealed class MSAccessDriver: MarshalByRefObject, IDbQuery, IDisposable
	{
		private bool isdisposed = false;

		private OleDbConnection cn;
		/// <summary>
		/// Static and never reset, so any later ApplicationKey change does not rebuild the
		/// connection string.
		/// </summary>
		private static bool initialized=false;

		public MSAccessDriver(){}

		private void Initialize()
		{
			Properties.ConnectionString = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}", Properties.DataSource);
			initialized = true;
		}

		private OleDbType CreateDbType(Type type)
		{
			// Types not listed here fall back to VarWChar, as Char and String do.
			if(type.Equals(typeof(Boolean))) return OleDbType.Boolean;
			else if(type.Equals(typeof(Byte))) return OleDbType.UnsignedTinyInt;
			else if(type.Equals(typeof(Int16))) return OleDbType.SmallInt;
			else if(type.Equals(typeof(Char))) return OleDbType.VarWChar;
			else if(type.Equals(typeof(DateTime))) return OleDbType.Date;
			else if(type.Equals(typeof(Decimal))) return OleDbType.Numeric;
			else if(type.Equals(typeof(Double))) return OleDbType.Double;
			else if(type.Equals(typeof(Int32))) return OleDbType.Integer;
			else if(type.Equals(typeof(Int64))) return OleDbType.Integer;
			else if(type.Equals(typeof(Single))) return OleDbType.Single;
			else if(type.Equals(typeof(String))) return OleDbType.VarWChar;
			else return OleDbType.VarWChar;
		}

		private void CreateConnection(string user, string password)
		{
			OleDbConnection connection = new OleDbConnection();
			OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder(Properties.ConnectionString);
			builder["Jet OLEDB:Database Password"] = password;
			connection.ConnectionString = builder.ConnectionString;
			connection.Open();
			// Kept only once open, so a failed connection is not reopened later.
			cn = connection;
		}

		private string Marker()
		{
			return "?";
		}

		private void CloseConnection()
		{
			if(cn != null)
			{
				if(cn.State == ConnectionState.Open)
					cn.Close();
				cn.Dispose();
				cn = null;
			}
		}

		#region IDbQuery Members

		public int TryLogin(string User, string Password)
		{
			// A connection of its own is opened only to test the credentials, and the finally block
			// releases it again and gives back the connection the driver held.
			if(!initialized)
				Initialize();

			OleDbConnection held = cn;
			cn = null;
			try
			{
				Connection(User, Password);
				return (int)LogInStatus.OK;
			}
			catch(OleDbException E)
			{
				int Code = E.ErrorCode;
				// This one error code is reported as WrongPassword; every other OleDb error, and
				// any other exception, counts as WrongLogin.
				if(Code == -2147467259) return (int)LogInStatus.WrongPassword;
				return (int)LogInStatus.WrongLogin;
			}
			catch(Exception)
			{
				return (int)LogInStatus.WrongLogin;
			}
			finally
			{
				// Closes the trial connection that Connection stored in cn; if opening it failed,
				// cn is still null and this does nothing.
				Close();
				cn = held;
			}
		}

		public IDbConnection Connection(string User, string Password)
		{
			if(!initialized)
				Initialize();

			// An existing connection is reused and the credentials passed in are ignored; only a
			// connection in the Closed state is reopened.
			if(cn == null)
			{
				CreateConnection(User, Password);
			}
			else
			{
				if(cn.State == ConnectionState.Closed)
				{
					cn.Open();
				}
			}

			return cn;
		}

		public void Close()
		{
			CloseConnection();
		}

		public IDbCommand Command()
		{
			return new OleDbCommand();
		}

		public object LastIdentity()
		{
			try
			{
				OleDbCommand cmd = new OleDbCommand();
				cmd.CommandText = "SELECT @@IDENTITY";
				cmd.CommandType = CommandType.Text;
				// @@IDENTITY is scoped to the connection, so this must run on the same open cn
				// right after the insert.
				cmd.Connection = cn;

				object value = cmd.ExecuteScalar();
				cmd.Dispose();
				return value;
			}
			catch(OleDbException E)
			{
				throw E;
			}
		}

		public IDbDataParameter Parameter(ParameterDirection direction, string name, Type type, object value)
		{
			OleDbParameter p = new OleDbParameter();
			// UseNamedParameters returns false, so the name is stored as given, and the command
			// text must use ? placeholders in parameter order.
			if(UseNamedParameters()) p.ParameterName = this.Marker() + name;
			else p.ParameterName = name;

			p.OleDbType = CreateDbType(type);
			p.Direction = direction;
			// ChangeType throws for a value that cannot be converted to type, such as null for a
			// value type.
			p.Value = Convert.ChangeType(value, type);
			return p;
		}

		public IDbDataParameter Parameter()
		{
			return new OleDbParameter();
		}

		public string ParameterMarker()
		{
			return this.Marker();
		}

		public bool UseNamedParameters()
		{
			// En OleDb estan prohibidos
			return false;
		}

		public string FormatParameter(string parameter)
		{
			// Adds only the bracket that is missing: Name and [Name both become [Name].
			if(!parameter.StartsWith("[")) parameter = "[" + parameter;
			if(!parameter.EndsWith("]")) parameter = parameter + "]";

			return parameter;
		}

		public string ApplicationKey
		{
			set
			{
				Properties.ApplicationKey = value;
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			if(isdisposed) return;
			// On the finalizer path cn is left alone, since it may already have been finalized.
			if(disposing)
			{
				CloseConnection();
			}
			
			isdisposed = true;
			GC.SuppressFinalize(this);
		}

		~MSAccessDriver()
		{
			Dispose(false);
		}

		#endregion
	}
}
