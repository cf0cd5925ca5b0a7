using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml;
using Galnelin.Tests;
using Xunit;

namespace Galnelin.Courier.Tests
{
	/// <summary>
	/// Courier.exe started as the README says, on a run folder of its own made by the setup script,
	/// sending to a listener on loopback; stopped by killing it.
	/// </summary>
	public sealed class CourierRun : IDisposable
	{
		public readonly SmtpListener Smtp = new SmtpListener();
		private readonly string bin = AppDomain.CurrentDomain.BaseDirectory;
		private readonly string folder = Path.Combine(Path.GetTempPath(), "courier-" + Guid.NewGuid().ToString("N"));
		private Process process;

		/// <summary>
		/// Mail goes to the listener, remote calls to ports of the system's choosing, and the day's
		/// reset time has passed. One provider (1, sms.example) and its addresses 1 to 3
		/// (5550001 to 5550003) are in the database.
		/// </summary>
		public CourierRun()
		{
			RunFolder.Create(folder, null);
			Setting("server/address", "127.0.0.1");
			Setting("server/port", Smtp.Port.ToString());
			Setting("remoting/tcpport", "0");
			Setting("remoting/httpport", "0");
			Setting("props/resettime", "00:00:00");
			Sql("INSERT INTO Providers (ProviderID, ProviderName, Extension) VALUES (1, 'Example', 'sms.example')");
			Sql("INSERT INTO Addresses (AddressID, ClientID, Address, ProviderID) VALUES (1, 1, '5550001', 1), (2, 2, '5550002', 1), (3, 3, '5550003', 1)");
		}

		/// <summary>
		/// Sets the node's content, a value or elements.
		/// </summary>
		public void Setting(string path, string value)
		{
			XmlDocument settings = new XmlDocument();
			settings.Load(Path.Combine(folder, "Galnelin.config"));
			settings.DocumentElement.SelectSingleNode(path).InnerXml = value;
			settings.Save(Path.Combine(folder, "Galnelin.config"));
		}

		/// <summary>
		/// Runs the statement with @p0, @p1... bound to the values; gives the first column of the
		/// first row.
		/// </summary>
		public object Sql(string sql, params object[] values)
		{
			return RunFolder.Sql(folder, sql, values);
		}

		public void Start()
		{
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(bin, "Courier.exe") + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
			info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(folder, "registry");
			process = Process.Start(info);
			process.BeginOutputReadLine();
		}

		/// <summary>
		/// Waits until the query gives the count.
		/// </summary>
		public void WaitFor(string sql, long count)
		{
			for (int i = 0; i < 300 && Convert.ToInt64(Sql(sql)) != count; i++)
			{
				Assert.False(process.HasExited, "Courier stopped");
				Thread.Sleep(200);
			}
			Assert.Equal(count, Convert.ToInt64(Sql(sql)));
		}

		public void Dispose()
		{
			if (process != null && !process.HasExited)
				process.Kill();
			Smtp.Dispose();
			Directory.Delete(folder, true);
		}
	}
}
