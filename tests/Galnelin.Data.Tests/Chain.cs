using System;
using System.IO;
using System.Net;
using Galnelin.Frameworks.N400005.Configuration;
using Galnelin.Frameworks.N400005.Data;
using Galnelin.Tests;
using Xunit;

// The tests share one database, and one of them takes it away for a while.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galnelin.Data.Tests
{
	/// <summary>
	/// One run folder for the test assembly, made by the setup command: the plug-ins take their
	/// registry values once per process. Touch this class before anything reads the registry.
	/// </summary>
	static class Chain
	{
		internal const string Password = "chain-test";
		internal static readonly string Folder = Path.Combine(Path.GetTempPath(), "galnelin-data-" + Guid.NewGuid().ToString("N"));
		internal static readonly string Database = Path.Combine(Folder, "Galnelin.db");
		internal static readonly NetworkCredential Credentials = new NetworkCredential("user", Password);
		internal static readonly Provider Provider = new ChainProvider("SQLConnector");

		static Chain()
		{
			// Mono reads this when the registry is first touched in the process.
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "registry"));
			RunFolder.Create(Folder, Password);
			RunFolder.Sql(Folder, "CREATE TABLE Items (ID INTEGER PRIMARY KEY AUTOINCREMENT, ParentID INTEGER NOT NULL DEFAULT 0, Name TEXT)");
			Framework.Create();
			// xunit runs the tests in an application domain of their own.
			AppDomain.CurrentDomain.DomainUnload += delegate { Directory.Delete(Folder, true); };
		}

		internal static DataSet NewDataSet()
		{
			return Framework.CreateDataSet(Guid.NewGuid().ToString(), Provider, ResidencyType.Resident);
		}
	}

	/// <summary>
	/// The programs' provider: application key Futures, its plug-in named by dataInterface.
	/// </summary>
	class ChainProvider : Provider
	{
		internal ChainProvider(string dataInterface)
		{
			ApplicationKey = "Futures";
			DataInterface = dataInterface;
			DataDriver = "MSAccessDriver";
		}
	}
}
