using System;
using System.Diagnostics;
using System.IO;
using Mono.Data.Sqlite;
using Xunit;

namespace Galnelin.Tests
{
	/// <summary>
	/// A run folder made by the setup command, as the README makes one, and SQL on its database.
	/// </summary>
	static class RunFolder
	{
		/// <summary>
		/// Runs setup/setup.py for the folder, with the setup's default password when none is given.
		/// </summary>
		internal static void Create(string folder, string password)
		{
			string setup = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../setup/setup.py");
			string arguments = string.Format("\"{0}\" \"{1}\"", setup, folder) + (password == null ? "" : " --password " + password);
			Process p = Process.Start(new ProcessStartInfo("python3", arguments) { UseShellExecute = false, RedirectStandardError = true });
			string error = p.StandardError.ReadToEnd();
			p.WaitForExit();
			Assert.True(p.ExitCode == 0, error);
		}

		/// <summary>
		/// Runs the statement on the folder's database with @p0, @p1... bound to the values; gives
		/// the first column of the first row.
		/// </summary>
		internal static object Sql(string folder, string sql, params object[] values)
		{
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(folder, "Galnelin.db")))
			{
				connection.Open();
				SqliteCommand command = new SqliteCommand(sql, connection);
				for (int i = 0; i < values.Length; i++)
					command.Parameters.AddWithValue("@p" + i, values[i]);
				return command.ExecuteScalar();
			}
		}
	}
}
