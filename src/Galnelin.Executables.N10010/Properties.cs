using System;
using System.Net;
using Microsoft.Win32;

using Galnelin.Frameworks.N400005.Configuration;

namespace Galnelin.Executables.N10010
{
	/// <summary>
	/// What every window shares: the settings file, the data provider and the login's credentials.
	/// </summary>
	internal static class Properties
	{
		internal static readonly SettingsManager Settings = new SettingsManager();
		internal static readonly Provider DataProvider = new FuturesProvider();

		/// <summary>
		/// Built anew from DCredentials on each read, so it always holds the last login's values.
		/// </summary>
		internal static NetworkCredential DataCredentials
		{
			get { return new NetworkCredential(DCredentials.UserID, DCredentials.Password); }
		}

		/// <summary>
		/// Futures' provider: the interface and driver named under HKLM\SOFTWARE\Galnelin\Futures.
		/// </summary>
		private class FuturesProvider : Provider
		{
			internal FuturesProvider()
			{
				RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Constants.KEY_GALNELIN + Constants.KEY_APPLICATION);

				ApplicationKey = Constants.KEY_APPLICATION;
				DataInterface = (string)key.GetValue(Constants.REG_DATAINTERFACE);
				DataDriver = (string)key.GetValue(Constants.REG_DATADRIVER);
				key.Close();
			}
		}
	}

	/// <summary>
	/// The user name and password given at login.
	/// </summary>
	internal static class DCredentials
	{
		internal static string UserID;
		internal static string Password;
	}
}
