/*
 * Holds the process-wide connection string and application key shared by every driver instance,
 * and looks up the data source path in the registry.
 */
using System;
using Microsoft.Win32;

namespace Galnelin.Data.N430010
{
	internal static class Properties
	{
		private static string connstring;
		internal static string ConnectionString
		{
			get
			{
				return Properties.connstring;
			}
			set
			{
				Properties.connstring = value;
			}
		}

		private static string appkey;
		internal static string ApplicationKey
		{
			get
			{
				return Properties.appkey;
			}
			set
			{
				// Strips one trailing backslash, so Apps\Demo\ becomes Apps\Demo.
				if(value.EndsWith(@"\"))
					value = value.Substring(0, value.Length-1);
				
				Properties.appkey = value;
			}
		}

		internal static string DataSource
		{
			get
			{
				RegistryKey LocalMachine = Registry.LocalMachine;
				RegistryKey Galnelin = LocalMachine.OpenSubKey(Constants.KEY_GALNELIN);
				// If either key is missing, OpenSubKey returns null and the next call throws
				// NullReferenceException.
				RegistryKey App = Galnelin.OpenSubKey(Properties.ApplicationKey, false);
				string datasource = (string)App.GetValue("DataSource");
				App.Close();
				Galnelin.Close();
				datasource = Environment.ExpandEnvironmentVariables(datasource);

				return datasource;
			}
		}
	}
}
