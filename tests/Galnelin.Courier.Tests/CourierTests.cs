/*
 * End-to-end checks of Courier.exe. Each fact builds a CourierRun, seeds the database through Sql,
 * starts the process, and polls with WaitFor until Records holds the wanted count. It then
 * inspects the mail caught by the SMTP listener and the Records columns. The tracking-number fact
 * instead calls TrackingGenerator in this process.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Galnelin.Executables.N100003a.Processing;
using Galnelin.Miscellaneous.N490003;
using Galnelin.Tests;
using Xunit;

namespace Galnelin.Courier.Tests
{
	public class CourierTests
	{
		private const string DUE = "INSERT INTO Appointments (AppointmentID, AddressID, DueTime, Tracking, Subject, Message) VALUES (@p0, @p1, @p2, 1, 'Dentist', 'Tomorrow at ten')";

		[Fact]
		public void AnAppointmentDueIsMailedToItsAddressAndMarkedSentButNotOneWhoseAddressHasNoProviderOrIsNoMailAddressNorARecordWhoseAppointmentIsGone()
		{
			using (CourierRun run = new CourierRun())
			{
				// Address 4 points to provider 9, which the run never inserts, and address 5
				// already holds a full mail address; neither is expected to get mail.
				run.Sql("INSERT INTO Addresses (AddressID, Address, ProviderID) VALUES (4, '5550004', 9), (5, '5550005@sms.example', 1)");
				// A record whose appointment 9 does not exist; it counts toward the four records
				// yet stays unsent.
				run.Sql("INSERT INTO Records (AddressID, ReferenceID) VALUES (2, 9)");
				run.Sql(DUE, 1, 1, DateTime.Now.AddSeconds(2));
				run.Sql(DUE, 2, 4, DateTime.Now);
				run.Sql(DUE, 3, 5, DateTime.Now);
				run.Start();

				// Four records: the seeded one plus one per appointment, whether sent or not.
				run.WaitFor("SELECT COUNT(*) FROM Records", 4);
				run.WaitFor("SELECT COUNT(*) FROM Records WHERE Status = 1 AND ReferenceID = 1 AND IsSchedule = 0", 1);
				SmtpListener.Mail mail = Assert.Single(run.Smtp.Mails);
				Assert.Equal(new[] { "5550001@sms.example" }, mail.To);
				string tracking = (string)run.Sql("SELECT TrackingNo FROM Records WHERE ReferenceID = 1");
				Assert.NotEmpty(tracking);
				Assert.Contains("Dentist", mail.Data);
				// The message and the tracking number are joined by a single newline in the body.
				Assert.Contains("Tomorrow at ten\n" + tracking, mail.Data);
				Assert.Equal(DateTime.Today, Convert.ToDateTime(run.Sql("SELECT DateSent FROM Records WHERE ReferenceID = 1")).Date);
				Assert.NotEmpty((string)run.Sql("SELECT MessageID FROM Records WHERE ReferenceID = 1"));
				// The three other records sum to a Status of 0, so none was marked sent; SQLite's
				// SUM is Int64, hence 0L.
				Assert.Equal(0L, run.Sql("SELECT SUM(Status) FROM Records WHERE ReferenceID <> 1"));
			}
		}

		[Fact]
		public void ServicesOfAScheduleRunningTodayAreMailedToEachActiveClientAddress()
		{
			using (CourierRun run = new CourierRun())
			{
				// A daily period of 1 with weekends allowed, so the schedule runs whatever day the
				// test falls on.
				Recurring daily = new Recurring { Period = 1, RecurranceType = RecurrenceType.Daily };
				((Recurring.Daily)daily.Recurrence).AllowWeekends = true;
				run.Sql("INSERT INTO Schedules (ScheduleID, Schedule) VALUES (1, @p0)", daily.Serialize());
				run.Sql("INSERT INTO Services (ServiceID, RecordingType, Tracking, TrackingPrefix, ScheduleID, Subject, Message) VALUES (1, 0, 1, 'W', 1, 'Weather', 'Rain'), (2, 0, 0, '', 1, 'News', 'Quiet')");
				// Client 3's row has Status 1 and gets nothing, so three mails are expected:
				// Weather to addresses 1 and 2, and News to address 1.
				run.Sql("INSERT INTO ClientServices (ClientID, ServiceID, AddressID, Status) VALUES (1, 1, 1, 0), (2, 1, 2, 0), (3, 1, 3, 1), (1, 2, 1, 0)");
				run.Start();

				run.WaitFor("SELECT COUNT(*) FROM Records WHERE Status = 1 AND IsSchedule = 1 AND MessageID <> ''", 3);
				// The body, after the headers: subject, message and tracking number.
				Assert.Equal(new[] { "5550001@sms.example News\nQuiet\n", "5550001@sms.example Weather\nRain\nW#\n", "5550002@sms.example Weather\nRain\nW#\n" },
					run.Smtp.Mails.Select(m => m.To.Single() + " " + Regex.Replace(m.Data.Substring(m.Data.IndexOf("\n\n") + 2), @"W\d+", "W#")).OrderBy(s => s).ToArray());
				// Only the two Weather records carry numbers with its W prefix; News has Tracking
				// 0.
				Assert.Equal(2L, run.Sql("SELECT COUNT(*) FROM Records WHERE TrackingNo LIKE 'W_%'"));
			}
		}

		[Fact]
		public void TrackingNumbersMadeOneAfterTheOtherDoNotRepeat()
		{
			// Three hundred numbers made in a row must all differ.
			Assert.Equal(300, Enumerable.Range(0, 300).Select(i => TrackingGenerator.GenerateTrackingNumber()).Distinct().Count());
		}

		[Fact]
		public void EveryAppointmentDueBeforeTheStartIsMailedOnceThoughTheResetTimeHasPassed()
		{
			using (CourierRun run = new CourierRun())
			{
				// Enough that the queue processes while the first tick still fires them, and the
				// reset requery of that tick follows.
				for (int i = 1; i <= 60; i++)
					run.Sql(DUE, i, 1, DateTime.Today.AddSeconds(i));
				// All 60 are due seconds after midnight today, before the start, while the
				// 00:00:00 reset time has already passed.
				run.Start();

				run.WaitFor("SELECT COUNT(*) FROM Records WHERE Status = 1", 60);
				// The pause gives any second sending time to show before the counts are checked.
				System.Threading.Thread.Sleep(1000);
				Assert.Equal(60, run.Smtp.Mails.Count);
				// Still 60 records, so no appointment got a second one.
				Assert.Equal(60L, run.Sql("SELECT COUNT(*) FROM Records"));
			}
		}

		[Fact]
		public void AnEmptyServerAddressSendsNothing()
		{
			using (CourierRun run = new CourierRun())
			{
				run.Setting("server/address", "");
				run.Sql(DUE, 1, 1, DateTime.Now);
				run.Start();

				// A record is still written, but its Status stays 0 and the listener gets nothing.
				run.WaitFor("SELECT COUNT(*) FROM Records", 1);
				System.Threading.Thread.Sleep(1000);
				Assert.Empty(run.Smtp.Mails);
				Assert.Equal(0L, run.Sql("SELECT Status FROM Records"));
			}
		}

		[Fact]
		public void AWebServerWhoseNameDoesNotResolveSendsNothingAndLaterAlarmsAreStillProcessed()
		{
			using (CourierRun run = new CourierRun())
			{
				// Turns on the web server check with one server whose name ends in .invalid, which
				// does not resolve.
				run.Setting("webservers/@check", "True");
				run.Setting("webservers", "<server name=\"Mail\" uri=\"mail.example.invalid\" />");
				run.Sql(DUE, 1, 1, DateTime.Now);
				run.Sql(DUE, 2, 2, DateTime.Now.AddSeconds(3));
				run.Start();

				// The second appointment, due three seconds later, still gets its record after the
				// failed check.
				run.WaitFor("SELECT COUNT(*) FROM Records", 2);
				Assert.Empty(run.Smtp.Mails);
				Assert.Equal(0L, run.Sql("SELECT MAX(Status) FROM Records"));
			}
		}

		[Fact]
		public void AtTheResetTimeAppointmentsAddedSinceTheStartAreQueried()
		{
			using (CourierRun run = new CourierRun())
			{
				// The reset falls ten seconds from now; only its time of day goes into the
				// setting.
				DateTime reset = DateTime.Now.AddSeconds(10);
				run.Setting("props/resettime", reset.ToString("HH:mm:ss"));
				run.Sql(DUE, 1, 1, DateTime.Now);
				run.Start();
				// Once this is sent the timer holds no alarm.
				run.WaitFor("SELECT COUNT(*) FROM Records WHERE Status = 1", 1);
				// Added after the start and due one second past the reset, so only the requery at
				// the reset can find it.
				run.Sql(DUE, 2, 2, reset.AddSeconds(1));

				run.WaitFor("SELECT COUNT(*) FROM Records WHERE Status = 1", 2);
				// The second mail goes to address 2's number at the provider's extension.
				Assert.Equal("5550002@sms.example", run.Smtp.Mails[1].To.Single());
			}
		}
	}
}
