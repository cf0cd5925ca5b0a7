namespace Galnelin.Data.N430008 {
	using System;
	using System.Data;
	using System.Net;

	using Microsoft.Win32;

	using Galnelin.Interfaces.N200013;


	/// <summary>
	/// Resources
	/// </summary>
	internal class Resources {
		/// <summary>
		/// DbQuery Driver
		/// </summary>
		private IDbQuery idb;
		/// <summary>
		/// Database Connection
		/// </summary>
		private IDbConnection cn;
		/// <summary>
		/// Database Command
		/// </summary>
		private IDbCommand cmd;

		/// <summary>
		/// Create an instance of <see cref="Resources"/>
		/// </summary>
		internal Resources() {}

		/// <summary>
		/// Load driver
		/// </summary>
		/// <returns></returns>
		private IDbQuery DbQuery {
			// The driver object is created on first use and kept, so the application key is
			// assigned exactly once per Resources instance.
			get {
				if (idb == null) {
					// Requires Initialize to have loaded the driver assembly first, since
					// CreateDbQuery reads the shared static assembly.
					idb = DriverLoader.CreateDbQuery();
					idb.ApplicationKey = Properties.ApplicationKey;
				}
				return idb;
			}
		}

		/// <summary>
		/// Initialize the current instance
		/// </summary>
		internal void Initialize() {
			RegistryKey reg_lmachine = Registry.LocalMachine;
			// The registry key is chosen by the application key, so ApplicationKey must be set
			// before this call.
			RegistryKey reg = reg_lmachine.OpenSubKey("SOFTWARE\\Galnelin\\" + Properties.ApplicationKey);
			// DataDriver names a subkey under SOFTWARE\Galnelin\DataAccess whose Location value
			// holds the driver file path.
			string driver = (string) reg.GetValue("DataDriver");
			reg.Close();
			RegistryKey reg_driver = reg_lmachine.OpenSubKey("SOFTWARE\\Galnelin\\DataAccess\\" + driver);
			
			string file = (string) reg_driver.GetValue("Location");
			reg_driver.Close();
			// Location may contain environment variables such as %ProgramFiles%, which are
			// expanded before loading.
			file = Environment.ExpandEnvironmentVariables(file);
			DriverLoader loader = new DriverLoader();
			loader.Load(file);
		}


		/// <summary>
		/// Check validity of login credentials
		/// </summary>
		/// <param name="credentials"></param>
		/// <returns>the driver's LogInStatus code: 0 (OK) if the login is valid</returns>
		internal int TryLogin(NetworkCredential credentials) {
			return DbQuery.TryLogin(credentials.UserName, credentials.Password);
		}

		/// <summary>
		/// Close all active resources
		/// </summary>
		internal void Close() {
			// Closes the connection without clearing the field, so a later Connection call returns
			// the same, now closed, connection object.
			if (cn != null && cn.State == ConnectionState.Open) {
				cn.Close();
			}
			if (cmd != null) {
				cmd.Dispose();
				cmd = null;
			}
			// The driver object is closed but kept, so later calls go on using the same instance.
			if (idb != null) {
				idb.Close();
			}
		}

		/// <summary>
		/// Connection
		/// </summary>
		/// <param name="credentials"><see cref="NetworkCredential">Network credentials</see></param>
		/// <returns><see cref="IDbConnection">Connection</see></returns>
		internal IDbConnection Connection(NetworkCredential credentials) {
			if (cn == null) {
				// Credentials are used only on the first call; later calls return the cached
				// connection whatever credentials they pass.
				cn = DbQuery.Connection(credentials.UserName, credentials.Password);
			}
			return cn;
		}

		/// <summary>
		/// Command
		/// </summary>
		/// <returns><see cref="IDbCommand">Command</see></returns>
		internal IDbCommand Command() {
			if (cmd == null) {
				cmd = DbQuery.Command();
			}
			return cmd;
		}

		/// <summary>
		/// Alternate the current <see cref="IDbCommand">Command</see>
		/// </summary>
		/// <returns><see cref="IDbCommand">Command</see></returns>
		internal IDbCommand NewCommand() {
			// Disposes the old command so that every operation begins with an empty parameter list
			// and fresh command settings.
			if (cmd != null) {
				cmd.Dispose();
				cmd = null;
			}
			return Command();
		}
		
		/// <summary>
		/// Command Parameter
		/// </summary>
		/// <param name="direction"><see cref="ParameterDirection">Command direction</see></param>
		/// <param name="name">Parameter name</param>
		/// <param name="type">Type of parameter by <see cref="System.Type"/></param>
		/// <param name="value">Parameter value</param>
		/// <returns>Instance of <see cref="IDbDataParameter"/></returns>
		internal IDbDataParameter Parameter(ParameterDirection direction, string name, Type type, object value) {
			return DbQuery.Parameter(direction, name, type, value);
		}

		/// <summary>
		/// Command Parameter
		/// </summary>
		/// <returns><see cref="IDbDataParameter">Instance of parameter</see></returns>
		internal IDbDataParameter Parameter() {
			return DbQuery.Parameter();
		}

		/// <summary>
		/// Static parameter markers in query
		/// </summary>
		/// <returns>Placeholder</returns>
		internal string ParameterMarker() {
			// Reads the field directly rather than the DbQuery property, so the driver must
			// already exist; it does whenever Parameter, Connection or Command has been called
			// first.
			return idb.ParameterMarker();
		}

		/// <summary>
		/// Determines whether the <see cref="DbQuery"/> driver supports named parameters
		/// </summary>
		/// <returns>True of false</returns>
		/// <remarks>
		/// This method is particularly for module that use either ODBC or OLEDB. But
		/// properly written module should always return true.
		/// </remarks>
		internal bool UseNamedParameters() {
			// When true, the field name is appended after the marker, for example "@" followed by
			// "Name" gives "@Name"; when false, parameters bind by position.
			return DbQuery.UseNamedParameters();
		}

		/// <summary>
		/// Get last generated identity
		/// </summary>
		/// <returns>Value of generated identity</returns>
		internal object LastIdentity() {
			return DbQuery.LastIdentity();
		}

		/// <summary>
		/// Lets the driver quote or escape a column name for its own SQL dialect.
		/// </summary>
		internal string FormatParameter(string parameter) {
			return DbQuery.FormatParameter(parameter);
		}
	}
}
