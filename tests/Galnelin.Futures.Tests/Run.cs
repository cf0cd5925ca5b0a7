using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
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

		/// <summary>
		/// Runs action; every modal window it opens, message boxes too, goes once to answer.
		/// </summary>
		internal static void WithDialogs(Action action, Action<Form> answer)
		{
			List<Form> seen = new List<Form>(new ArrayList(Application.OpenForms).Cast<Form>());
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form f in new ArrayList(Application.OpenForms))
				{
					if (f.Modal && !seen.Contains(f))
					{
						seen.Add(f);
						answer(f);
					}
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Dispose();
			}
		}

		/// <summary>
		/// Runs action, answering its message boxes with result; gives their texts, which Mono's
		/// message box keeps in msgbox_text.
		/// </summary>
		internal static List<string> Messages(Action action, DialogResult result)
		{
			List<string> texts = new List<string>();
			WithDialogs(action, f =>
			{
				texts.Add(Field<string>(f, "msgbox_text"));
				f.DialogResult = result;
			});
			return texts;
		}

		internal static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
		}

		/// <summary>
		/// Calls a form's event handler as its control would.
		/// </summary>
		internal static void Handler(object o, string name)
		{
			o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { null, EventArgs.Empty });
		}
	}
}
