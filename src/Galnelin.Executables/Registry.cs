using System;
using Microsoft.Win32;

namespace Galnelin.Executables
{
	/// <summary>
	/// Values both programs share, read from HKLM\SOFTWARE\Galnelin\Common; a missing key makes
	/// the read throw.
	/// </summary>
	class Registry
	{
		internal Registry()
		{
		}

		/// <summary>
		/// Path of the settings file, with environment variables expanded.
		/// </summary>
		internal String ConfigurationFilePath
		{
			get { return Environment.ExpandEnvironmentVariables((String)Read("Configuration")); }
		}

		/// <summary>
		/// E-mail address that exception reports are sent to.
		/// </summary>
		internal String ErrorReport
		{
			get { return (String)Read("ErrorReport"); }
		}

		/// <summary>
		/// Messages sent per minute; 0 when the value is missing, which means no pause.
		/// </summary>
		internal int Dwell
		{
			get { return Convert.ToInt32(Read("Dwell")); }
		}

		Object Read(String name)
		{
			RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Galnelin\Common");
			Object value = key.GetValue(name);
			key.Close();

			return value;
		}
	}
}
