/*
 * Drives the Courier windows inside the test process against one run folder, which the static
 * constructor builds once. The constructor points the registry at the folder before anything reads
 * it, creates the folder, and rewrites its config so remoting listens on system-chosen ports and
 * the reset time falls at the end of the day. Each test instance then reloads Resources.Settings
 * from that file. As a result, what one test saved is what the next test sees, and unsaved
 * in-memory changes are dropped. The tests cover editing the web server list, keeping form layout,
 * the exception report and its mailing, and the tray icon's menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Galnelin.Executables;
using Galnelin.Executables.N100003a;
using Galnelin.Executables.N100003a.Collections;
using Galnelin.Executables.N100003a.Forms;
using Galnelin.Tests;
using Xunit;
using static Galnelin.Tests.FormDriver;
using AppContext = Galnelin.Executables.N100003a.AppContext;

namespace Galnelin.Courier.Tests
{
	/// <summary>
	/// The Courier's window side in this process, as a user drives it, on a run folder made by the
	/// setup command (registry included), with remoting on ports of the system's choosing.
	/// </summary>
	public class WindowTests
	{
		/// <summary>
		/// A new Guid in "N" form gives 32 hex digits, so each run gets its own folder, registry
		/// and database.
		/// </summary>
		private static readonly string Folder = Path.Combine(Path.GetTempPath(), "courier-window-" + Guid.NewGuid().ToString("N"));
		private static readonly string Config = Path.Combine(Folder, "Galnelin.config");

		/// <summary>
		/// Runs once, before the first instance. The environment variable must be set before
		/// RunFolder.Create, because the registry path is read on first use in the process.
		/// </summary>
		static WindowTests()
		{
			// Mono reads this when the registry is first touched in the process.
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "registry"));
			RunFolder.Create(Folder, null);
			XmlDocument settings = new XmlDocument();
			settings.Load(Config);
			// Port 0 lets the system choose a free port, so test runs never clash over fixed
			// ports.
			settings.SelectSingleNode("/configuration/remoting/tcpport").InnerText = "0";
			settings.SelectSingleNode("/configuration/remoting/httpport").InnerText = "0";
			// No requery at the reset time while the tests run.
			settings.SelectSingleNode("/configuration/props/resettime").InnerText = "23:59:59";
			settings.Save(Config);
		}

		/// <summary>
		/// A fresh manager per test reads the config file from disk, so only values written by Save
		/// carry over between tests.
		/// </summary>
		public WindowTests()
		{
			Resources.Settings = new SettingsManager();
			Resources.Settings.Load();
		}

		[Fact]
		public void WebServersAreAddedEditedRemovedPingedAndCheckedAndKeptOnlyOnSave()
		{
			// The flag is read first because the test toggles it once and expects the inverse,
			// whatever an earlier test left.
			bool check = Convert.ToBoolean(Resources.Settings.FindKeySection("webservers").Attributes[0].Value);
			Dialog(new WebServersForm(), f =>
			{
				Assert.Empty(List(f).Items);
				WithDialogs(() => Handler(f, "ToolStripAddClick"), d =>
				{
					// Saving without a name gives this one message and leaves the dialog open, so
					// the same dialog is filled in and saved next.
					Assert.Equal(new[] { "Please provide a name for this Uri." }, Messages(() => Handler(d, "BSaveClick")));
					((WebServerForm)d).UriName = "Here";
					((WebServerForm)d).Uri = "127.0.0.1";
					Assert.Equal(new[] { "Uri is valid" }, Messages(() => Handler(d, "BPingClick")));
					Handler(d, "BSaveClick");
				});
				WithDialogs(() => Handler(f, "ToolStripAddClick"), d =>
				{
					((WebServerForm)d).UriName = "There";
					((WebServerForm)d).Uri = "192.0.2.1";
					Handler(d, "BSaveClick");
				});
				// Selecting the first row, the loopback entry, lets the double-click open it for
				// editing with its Uri already filled in.
				List(f).Items[0].Selected = true;
				WithDialogs(() => Handler(f, "ListView1DoubleClick"), d =>
				{
					Assert.Equal("127.0.0.1", ((WebServerForm)d).Uri);
					((WebServerForm)d).UriName = "Loopback";
					Handler(d, "BSaveClick");
				});
				// Removes the second entry and toggles the check flag; only Save and Exit writes
				// these to the settings.
				List(f).Items[1].Selected = true;
				Handler(f, "ToolStripRemoveClick");
				Handler(f, "ToolStripCheckClick");
				Handler(f, "ToolStripSaveExitButtonClick");
			});
			// The flag is inverted and only the renamed entry is kept; attribute 0 of a node holds
			// the name and attribute 1 the Uri.
			Assert.Equal((!check).ToString(), Resources.Settings.FindKeySection("webservers").Attributes[0].Value);
			Assert.Equal(new[] { "Loopback 127.0.0.1" }, Resources.Settings.FindKeySection("webservers").Nodes.Select(n => n.Attributes[0].Value + " " + n.Attributes[1].Value));

			// The second opening removes the entry and then cancels, so the stored list still
			// holds one node.
			Dialog(new WebServersForm(), f =>
			{
				Assert.Equal("Loopback", List(f).Items[0].Text);
				List(f).Items[0].Selected = true;
				Handler(f, "ToolStripRemoveClick");
				Handler(f, "CancelToolStripMenuItemClick");
			});
			Assert.Single(Resources.Settings.FindKeySection("webservers").Nodes);
		}

		[Fact]
		public void AFormsSizeLocationAndColumnOrderAndWidthsSurviveSaveAndAFreshLoad()
		{
			// The layout is changed and the dialog cancelled, yet the reload below shows it was
			// still kept.
			Dialog(new WebServersForm(), f =>
			{
				f.Size = new Size(400, 300);
				f.Location = new Point(20, 30);
				List(f).Columns[1].Width = 90;
				// The user drags the second column in front of the first.
				Order(List(f), 0, 1);
				Order(List(f), 1, 0);
				Handler(f, "CancelToolStripMenuItemClick");
			});
			// Writing the file and loading a new manager means the checks below see what a fresh
			// start would load.
			Resources.Settings.Save();
			Resources.Settings = new SettingsManager();
			Resources.Settings.Load();

			Dialog(new WebServersForm(), f =>
			{
				Assert.Equal(new Size(400, 300), f.Size);
				Assert.Equal(new Point(20, 30), f.Location);
				Assert.Equal(90, List(f).Columns[1].Width);
				Assert.Equal(new[] { 1, 0 }, new[] { Order(List(f), 0), Order(List(f), 1) });
				Handler(f, "CancelToolStripMenuItemClick");
			});
		}

		[Fact]
		public void TheExceptionReportShowsTheDetailsTogglesTheTraceAndSaysWhetherItWasMailed()
		{
			// Throwing and catching gives the exception a stack trace, so the method label and the
			// trace both name this test method.
			ExceptionForm form = new ExceptionForm();
			try
			{
				throw new InvalidOperationException("Broken <thing>");
			}
			catch (Exception ex)
			{
				form.Exception = ex;
			}
			form.Show();
			Assert.Equal("Broken <thing>", Field<TextBox>(form, "lMessage").Text);
			Assert.Equal(MethodBase.GetCurrentMethod().Name, Field<Label>(form, "lMethod").Text);
			Assert.Equal("Courier", Field<Label>(form, "lProduct").Text);
			Assert.Contains(MethodBase.GetCurrentMethod().Name, Field<TextBox>(form, "lTrace").Text);
			// Each click of the trace button flips the trace box and changes the height by 100; a
			// second click restores the first height.
			int height = form.Height;
			Handler(form, "BTraceClick");
			Assert.True(Field<TextBox>(form, "lTrace").Visible);
			Assert.Equal(height + 100, form.Height);
			Handler(form, "BTraceClick");
			Assert.False(Field<TextBox>(form, "lTrace").Visible);
			Assert.Equal(height, form.Height);

			// The SMTP server on localhost.
			using (SmtpListener smtp = new SmtpListener(25))
			{
				// With a listener on port 25, submitting sends one mail to the errors address and
				// shows the thank-you message.
				Assert.Equal(new[] { "Thank you for helping improve Futures." }, Messages(() => Handler(form, "BSubmitClick")));
				SmtpListener.Mail mail = Assert.Single(smtp.Mails);
				Assert.Equal(new[] { "errors@localhost" }, mail.To);
				// The body, after the headers, in base64.
				string report = Encoding.UTF8.GetString(Convert.FromBase64String(mail.Data.Substring(mail.Data.IndexOf("\n\n") + 2)));
				Assert.Contains("<product>Courier</product>", report);
				Assert.Contains("<message><![CDATA[Broken <thing>]]></message>", report);
			}
			// Once the listener is disposed, submitting cannot connect, and exactly one message
			// reports this.
			Assert.Contains("could not connect to the mail server", Messages(() => Handler(form, "BSubmitClick")).Single());
			form.Close();
		}

		[Fact]
		public void TheIconsMenuOpensTheWebServersStopsAndStartsProcessingAndExitsAndUncaughtErrorsAreReported()
		{
			// The context owns the tray icon, the alarm timer and the queue; the test reaches them
			// by their field names.
			AppContext context = new AppContext();
			try
			{
				NotifyIcon icon = Field<NotifyIcon>(context, "icon");
				AlarmTimer timer = Field<AlarmTimer>(context, "timer");
				Menu.MenuItemCollection menu = icon.ContextMenu.MenuItems;
				Assert.True(icon.Visible);
				Assert.NotNull(icon.Icon);
				bool check = Convert.ToBoolean(Resources.Settings.FindKeySection("webservers").Attributes[0].Value);

				WithDialogs(() => menu[0].PerformClick(), f =>
				{
					Assert.IsType<WebServersForm>(f);
					Handler(f, "ToolStripCheckClick");
					Handler(f, "ToolStripSaveExitButtonClick");
				});
				// The save went to the config file, where the attribute holds the bool's text,
				// "True" or "False".
				Assert.Contains("check=\"" + !check + "\"", File.ReadAllText(Config));

				// Due at 23:59 today, before the reset time set in the static constructor.
				DateTime due = DateTime.Today.AddMinutes(23 * 60 + 59);
				RunFolder.Sql(Folder, "INSERT INTO Appointments (AppointmentID, AddressID, DueTime) VALUES (1, 1, @p0)", due);
				// The stop item disables the timer and clears its alarms. The start item
				// re-enables it and reloads the inserted appointment as one alarm with the same
				// due time.
				menu[2].PerformClick();
				Assert.False(timer.Enabled);
				Assert.Empty(timer.GetAlarms());
				menu[1].PerformClick();
				Assert.True(timer.Enabled);
				Assert.Equal(due, Assert.Single(timer.GetAlarms()).DueTime);

				// Raising Application.ThreadException makes the context show an exception form
				// with the message; closing it lets the test go on.
				WithDialogs(() => Application.OnThreadException(new InvalidOperationException("Lost")), f =>
				{
					Assert.Equal("Lost", Field<TextBox>(f, "lMessage").Text);
					Handler(f, "BCloseClick");
				});

				// The exit item must let the queue's thread end; the test waits up to 5 seconds
				// for it.
				menu[3].PerformClick();
				Assert.True(Field<Thread>(Field<AlarmQueue>(context, "queue"), "t").Join(5000));
			}
			finally
			{
				// ExitThread sits in finally so the context is shut down even when an assertion
				// fails.
				context.ExitThread();
			}
		}

		private static ListView List(Form form)
		{
			return Field<ListView>(form, "listView1");
		}

		/// <summary>
		/// Only LVCF_ORDER is set in the mask, so LVM_SETCOLUMN changes the column's display
		/// position and leaves its width and text as they are.
		/// </summary>
		private static void Order(ListView list, int column, int order)
		{
			Win32.LV_COLUMN c = new Win32.LV_COLUMN { mask = Win32.LVCF_ORDER, iOrder = order };
			Win32.SendMessage(list.Handle, Win32.LVM_SETCOLUMN, column, ref c);
		}

		/// <summary>
		/// Reads back the display position of a column given by its index; for example, after the
		/// swap above, column 0 gives 1.
		/// </summary>
		private static int Order(ListView list, int column)
		{
			Win32.LV_COLUMN c = new Win32.LV_COLUMN { mask = Win32.LVCF_ORDER };
			Win32.SendMessage(list.Handle, Win32.LVM_GETCOLUMN, column, ref c);
			return c.iOrder;
		}

		/// <summary>
		/// Shows the form modally; answer does what the user does in it and closes it.
		/// </summary>
		private static void Dialog(Form form, Action<Form> answer)
		{
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
			WithDialogs(() => form.ShowDialog(), answer);
			form.Dispose();
		}
	}
}
