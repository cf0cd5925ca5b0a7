using System.Net;
using Galnelin.Frameworks.N400005.Configuration;

namespace Galnelin.Executables.N100003a
{
	/// <summary>
	/// The data provider of the Courier: the application key of Futures, whose database it reads,
	/// and the data interface, driver and database password named under that key in the registry.
	/// </summary>
	internal class DataProvider : Provider
	{
		private const string APPLICATIONKEY = "Futures";

		private NetworkCredential credentials;

		internal DataProvider()
		{
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Galnelin\" + APPLICATIONKEY);
			this.ApplicationKey = APPLICATIONKEY;
			this.DataInterface = (string)key.GetValue("DataInterface");
			this.DataDriver = (string)key.GetValue("DataDriver");
			// The Courier logs in to no one: the password is kept for it.
			this.credentials = new NetworkCredential(string.Empty, (string)key.GetValue("Password"));
			key.Close();
		}

		/// <summary>
		/// What the Courier's tables and look-ups open the database with.
		/// </summary>
		internal NetworkCredential Credentials
		{
			get { return this.credentials; }
		}
	}
}
