/*
 * Drives a running Courier over its TCP remote-call channel, with this process as the client. The
 * test picks a free loopback port, points the remoting setting at it, and calls methods by name.
 * It checks alarms, run state, requery, removal, invocation and direct sending. Once the run is
 * disposed and the process killed, calls must fail with ConnectionNotAvailableException.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Galnelin.Interfaces.N200014;
using Galnelin.IO.N440006.Remote;
using Xunit;

namespace Galnelin.Courier.Tests
{
	/// <summary>
	/// The test process is the remote-call client (007) of a running Courier.
	/// </summary>
	public class RemoteCallTests
	{
		private const string LATER = "INSERT INTO Appointments (AppointmentID, AddressID, DueTime, Tracking, Subject, Message) VALUES (@p0, 1, @p1, 0, 'Dentist', 'Tomorrow at ten')";

		private readonly IRemoteProcedureCall rpc = new RemoteProcedureCall();

		private object[] Call(string method, params object[] parameters)
		{
			// Every call goes with empty credentials.
			return rpc.Call(new NetworkCredential("", ""), method, parameters);
		}

		[Fact]
		public void CallsReachTheCourierAndGiveItsAnswersAndAStoppedOneGivesConnectionNotAvailable()
		{
			// Due at 23:59 today, so the alarms stay pending while the test runs.
			DateTime due = DateTime.Today.AddMinutes(23 * 60 + 59);
			using (CourierRun run = new CourierRun())
			{
				// Port 0 lets the system pick a free port, which is read and then released for
				// Courier to bind.
				TcpListener free = new TcpListener(IPAddress.Loopback, 0);
				free.Start();
				int port = ((IPEndPoint)free.LocalEndpoint).Port;
				free.Stop();
				run.Setting("remoting/tcpport", port.ToString());
				// No requery at the reset time while the test runs.
				run.Setting("props/resettime", "23:59:59");
				run.Sql(LATER, 1, due);
				run.Start();
				rpc.Initialize(Galnelin.Interfaces.N200014.ProtocolType.Tcp, new IPEndPoint(IPAddress.Loopback, port), 5000);
				object[] alarms = null;
				// Up to 150 tries 200 ms apart, about 30 seconds, ignoring connection failures
				// until Courier listens and reports its alarm.
				for (int i = 0; i < 150 && (alarms == null || alarms.Length == 0); i++, Thread.Sleep(200))
				{
					try
					{
						alarms = Call("GetAlarms");
					}
					catch (ConnectionNotAvailableException)
					{
					}
				}
				// Each alarm comes as its id, its kind and its due time.
				Assert.Equal(new object[] { 1, "Appointment", due }, alarms);
				// A second client calls its own address, where nothing answers.
				free.Start();
				IPEndPoint elsewhere = (IPEndPoint)free.LocalEndpoint;
				free.Stop();
				IRemoteProcedureCall other = new RemoteProcedureCall();
				other.Initialize(Galnelin.Interfaces.N200014.ProtocolType.Tcp, elsewhere, 5000);
				Assert.Throws<ConnectionNotAvailableException>(() => other.Call(new NetworkCredential("", ""), "GetAlarms", new object[0]));

				// RunState false answers false and clears the alarms; RunState true loads them
				// again, picking up appointment 2 added meanwhile.
				Assert.Equal(new object[] { false }, Call("RunState", false));
				Assert.Empty(Call("GetAlarms"));
				run.Sql(LATER, 2, due.AddMinutes(-1));
				Assert.Equal(new object[] { true }, Call("RunState", true));
				Assert.Equal(new[] { 1, 2 }, Call("GetAlarms").OfType<int>().OrderBy(id => id));
				run.Sql(LATER, 3, due.AddMinutes(-2));
				// Requery answers nothing but loads appointment 3.
				Assert.Empty(Call("Requery"));
				Call("RemoveAlarm", 2, "Appointment");
				Assert.Equal(new[] { 1, 3 }, Call("GetAlarms").OfType<int>().OrderBy(id => id));

				// Invoking alarm 1 sends it at once and drops it from the list.
				Call("InvokeAlarm", 1, "Appointment");
				run.WaitFor("SELECT COUNT(*) FROM Records WHERE Status = 1 AND ReferenceID = 1", 1);
				Assert.Equal(new[] { 3 }, Call("GetAlarms").OfType<int>());
				// Send takes comma-separated recipients, a subject, a body and a flag; each
				// recipient gets a mail of their own.
				Assert.Equal(new object[] { true }, Call("Send", "ann@example.com,bob@example.com", "Hello", "World", false));
				Assert.Equal(new[] { "5550001@sms.example", "ann@example.com", "bob@example.com" }, run.Smtp.Mails.Select(m => m.To.Single()));
				Assert.Contains("World", run.Smtp.Mails[2].Data);
				// A null subject is accepted.
				Assert.Equal(new object[] { true }, Call("Send", "carl@example.com", null, "No subject", false));
				// An unknown method gives an empty answer rather than an error.
				Assert.Empty(Call("NoSuchMethod"));
			}
			// Killed a moment ago.
			Thread.Sleep(1000);
			// Disposing the run killed Courier, so the same call now fails.
			Assert.Throws<ConnectionNotAvailableException>(() => Call("GetAlarms"));
		}
	}
}
