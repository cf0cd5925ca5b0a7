using System;
using System.IO;
using Galnelin.Executables.N10010;
using Galnelin.Frameworks.N400005.Data;
using Galnelin.Tests;
using Xunit;

// The tests share one database and one data framework.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galnelin.Futures.Tests
{
	/// <summary>
	/// One run folder for the test assembly, made by the setup command, with a few clients, their
	/// services and groups, and two errors. Futures is started as Main starts it, logged in.
	/// </summary>
	static class Run
	{
		internal const string Password = "futures-test";
		internal static readonly string Folder = Path.Combine(Path.GetTempPath(), "galnelin-futures-" + Guid.NewGuid().ToString("N"));

		static Run()
		{
			// Mono reads this when the registry is first touched in the process.
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "registry"));
			RunFolder.Create(Folder, Password);

			Sql(@"INSERT INTO Clients (ClientID, FullName, City) VALUES (1, 'Ann Archer', 'Austin'), (2, 'Bob Baker', 'Boston'), (3, 'Dora Dean', 'Denver');
				INSERT INTO Services (ServiceID, ServiceName) VALUES (1, 'News'), (2, 'Weather');
				INSERT INTO ClientServices (ClientID, ServiceID, Status) VALUES (1, 1, 0), (1, 2, 1), (3, 1, 0);
				INSERT INTO Groups (GroupID, GroupName) VALUES (1, 'Friends');
				INSERT INTO GroupRelationships (GroupID, ClientID) VALUES (1, 1), (1, 3);
				INSERT INTO Telephones (ClientID, Number) VALUES (3, '555');
				INSERT INTO Addresses (ClientID, Address) VALUES (3, 'dora');
				INSERT INTO Appointments (ClientID, DueTime) VALUES (3, '2030-01-01 00:00:00');
				INSERT INTO Errors (Date, Error) VALUES ('2024-01-01 00:00:00', 'first'), ('2024-01-02 00:00:00', 'second')");

			Start();
		}

		/// <summary>
		/// Apart from the constructor: Mono readies Properties, which reads the registry, when it
		/// compiles a method that uses it.
		/// </summary>
		static void Start()
		{
			Framework.Create();
			Properties.Settings.Load();
			DCredentials.UserID = "user";
			DCredentials.Password = Password;
		}

		/// <summary>
		/// Runs SQL on the database; gives the first column of the first row.
		/// </summary>
		internal static object Sql(string sql)
		{
			return RunFolder.Sql(Folder, sql);
		}
	}
}
