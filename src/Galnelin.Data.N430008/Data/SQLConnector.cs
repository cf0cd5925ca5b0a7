namespace Galnelin.Data.N430008.Data {
	using System;
	using System.Data.Common;
	using System.Net;

	using Galnelin.Interfaces.N200002;

	/// <summary>
	/// SQL Connector
	/// </summary>
    [Serializable]
	public class SQLConnector : MarshalByRefObject,  IData {
		/// <summary>
		/// Resources
		/// </summary>
		private Resources r;

		/// <summary>
		/// Determines whether or not the class is initialized
		/// </summary>
		static bool initialized;

		/// <summary>
		/// Create an instance of <see cref="SQLConnector"/>
		/// </summary>
		public SQLConnector() {
			r = new Resources();
		}

		/// <summary>
		/// Run a particular <see cref="OperationType">operation</see>
		/// </summary>
		/// <param name="idsi">Data collection</param>
		/// <param name="operation">Operation to run</param>
		private void RunCommand(IDataSet idsi, OperationType operation) {
			try {
				SQLBase op = SQLBase.Create(operation);
				op.Execute(r, idsi);
			} catch (FormatException e) {
				// A FormatException most often comes from a value that cannot be converted to the
				// field type, so the message gives that hint.
				throw new InvalidOperationException(string.Format("{0}{1}Possible cause is input parameter order not matching output parameter order{1} or invalid cast type.", e.Message, Environment.NewLine));
			} catch (DbException c) {
				throw c;
			} catch (Exception e) {
				throw e;
			}
		}

		/// <summary>
		/// Load contents of a <see cref="IDataSet"/> from the database
		/// </summary>
		/// <param name="idsi"><see cref="IDataSet">Data collection</see></param>
		public void Load(IDataSet idsi) {
			try {
				RunCommand(idsi, OperationType.Load);
			} finally {
				// Closes resources even when loading fails, so a connection is not left open.
				r.Close();
			}
		}

		/// <summary>
		/// Save contents of a <see cref="IDataSet">Data collection</see> to the database
		/// </summary>
		/// <param name="idsi"><see cref="IDataSet">Data collection</see> </param>
		public void Save(IDataSet idsi) {
			try {
				// Deletes run first, then inserts, then updates; each step runs on its own command
				// and stays committed if a later step fails.
				RunCommand(idsi, OperationType.Delete);
				RunCommand(idsi, OperationType.Insert);
				RunCommand(idsi, OperationType.Update);
			} finally {
				r.Close();
			}
		}

		/// <summary>
		/// Execute a <see cref="IProcedure"/>
		/// </summary>
		/// <param name="ipi"><see cref="IProcedure">Procedure </see></param>
		public void Execute(IProcedure ipi) {
			try {
				Data.Procedure proc = new Procedure();
				proc.Execute(r, ipi);
			} catch (DbException e) {
				throw e;
			} catch(Exception e) {
				throw e;	
			} finally {
				r.Close();
			}
		}

		/// <summary>
		/// Log a user
		/// </summary>
		/// <param name="credentials">Username and password</param>
		/// <returns>Number of remaining attempts</returns>
		/// <remarks>If the credential is valid and is not set to zero, the provider 
		/// should reset the count of login in the database</remarks>
		public int TryLogin(NetworkCredential credentials) {
			return r.TryLogin(credentials);
		}



		/// <summary>
		/// Initializes the DataProvider (once)
		/// </summary>
		public void Initialize(string applicationkey, string datadriver) {
			// The initialized flag is static, so only the first connector in the process sets the
			// key and driver; later calls with other values are ignored.
			if (initialized) {
				return;
			}

			Properties.ApplicationKey = applicationkey;
			Properties.DataDriver = datadriver;
			// Loads the driver assembly; the flag is set only after this succeeds, so a failed
			// load can be retried.
			r.Initialize();
			initialized = true;
		}
	}
}
