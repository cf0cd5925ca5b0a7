/*
 * Drives Futures' main window and its dialogs the way a user does. xunit builds a new instance for
 * each test, so each test shows its own MainForm and reaches its panel and client list by field.
 * Dispose closes the window and removes the "clientdisplay" dataset from Framework. All tests
 * share the one database from Run, so changes made by one test stay in place for the rest.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galnelin.Executables.N10010.Controls;
using Galnelin.Executables.N10010.Forms;
using Galnelin.Frameworks.N400005.Data;
using Galnelin.Tests;
using Xunit;

namespace Galnelin.Futures.Tests
{
	/// <summary>
	/// Futures' jobs through its own windows, as a user drives them; the main window is open, as
	/// after the login.
	/// </summary>
	public class FuturesTests : IDisposable
	{
		private readonly MainForm main;
		private readonly MainPanelControl panel;
		private readonly ListView list;

		public FuturesTests()
		{
			// Reading Run.Folder makes Run's set-up run before the window is built.
			Assert.True(Directory.Exists(Run.Folder));
			main = new MainForm();
			main.Show();
			panel = FormDriver.Field<MainPanelControl>(main, "mainPanel");
			list = panel.listView1;
		}

		public void Dispose()
		{
			main.Close();
			main.Dispose();
			// Removes the dataset registered under this name so it does not outlive this window.
			Framework.Remove(Framework.DataSets.FindByName("clientdisplay"));
		}

		[Fact]
		public void LoginRefusesAnEmptyUserAndAWrongPasswordAndTakesTheRightOne()
		{
			LoginForm login = new LoginForm();
			login.Password = Run.Password;
			// An empty user name is refused and DialogResult stays None, so the login form stays
			// open.
			Assert.Contains("User name is required", FormDriver.Messages(() => FormDriver.Handler(login, "BSaveClick"), DialogResult.OK));
			Assert.Equal(DialogResult.None, login.DialogResult);

			login.UserID = "user";
			login.Password = "wrong";
			Assert.Contains("Login failed for user", FormDriver.Messages(() => FormDriver.Handler(login, "BSaveClick"), DialogResult.OK));
			Assert.Equal(DialogResult.None, login.DialogResult);

			login.Password = Run.Password;
			// The right password shows no message and sets DialogResult to OK.
			Assert.Empty(FormDriver.Messages(() => FormDriver.Handler(login, "BSaveClick"), DialogResult.OK));
			Assert.Equal(DialogResult.OK, login.DialogResult);
			login.Dispose();
		}

		[Fact]
		public void TheListShowsTheClientsAndASelectionItsServicesAndGroups()
		{
			// Sub-item 2 of a row holds the city.
			Assert.Equal("Austin", Item("Ann Archer").SubItems[2].Text);

			Item("Ann Archer").Selected = true;

			Label[] services = Labels("servicedetail");
			// The labels come from the service detail's inner panel and are sorted by text.
			Assert.Equal(new[] { "News", "Weather" }, services.Select(l => l.Text).OrderBy(t => t));
			// Inactive services are struck through.
			Assert.Equal(new[] { false, true }, services.OrderBy(l => l.Text).Select(l => l.Font.Strikeout));
			Assert.Equal("Friends", Assert.Single(Labels("groupdetail")).Text);
		}

		[Fact]
		public void ANewClientIsSavedAndLocatedAnEditedOneSaved()
		{
			FormDriver.WithDialogs(() => FormDriver.Handler(main, "NewClientClick"), f =>
			{
				// Other dialogs may be passed to the callback; only the client editor is answered.
				if (!(f is ClientEditorForm))
					return;
				// An empty name is refused, and the editor stays open.
				Assert.Contains("Name is required.", FormDriver.Messages(() => FormDriver.Handler(f, "BOKClick"), DialogResult.OK));
				FormDriver.Field<TextBox>(f, "tName").Text = "Carl Cole";
				FormDriver.Field<TextBox>(f, "tCity").Text = "Chicago";
				FormDriver.Handler(f, "BOKClick");
			});

			// After the save, the new client is the only selected item in the list.
			Assert.Equal("Carl Cole", Assert.Single(list.SelectedItems.Cast<ListViewItem>()).Text);
			Assert.Equal("Chicago", Run.Sql("SELECT City FROM Clients WHERE FullName = 'Carl Cole'"));

			Item("Bob Baker").Selected = true;
			FormDriver.WithDialogs(() => FormDriver.Handler(panel, "ListView1DoubleClick"), f =>
			{
				Assert.Equal("Bob Baker", FormDriver.Field<TextBox>(f, "tName").Text);
				FormDriver.Field<TextBox>(f, "tCity").Text = "Baltimore";
				FormDriver.Handler(f, "BOKClick");
			});

			Assert.Equal("Baltimore", Item("Bob Baker").SubItems[2].Text);
			Assert.Equal("Baltimore", Run.Sql("SELECT City FROM Clients WHERE ClientID = 2"));
		}

		[Fact]
		public void ADeletedClientIsGoneWithItsRows()
		{
			Item("Dora Dean").Selected = true;

			// The confirmation is answered Yes, so the delete goes ahead.
			Assert.Equal(new[] { "Confirm delete of client?" }, FormDriver.Messages(() => FormDriver.Handler(panel, "PDeleteClientClick"), DialogResult.Yes));

			Assert.DoesNotContain("Dora Dean", list.Items.Cast<ListViewItem>().Select(i => i.Text));
			// No table keeps a row for client 3, the deleted client.
			foreach (string table in new[] { "Clients", "Telephones", "Addresses", "ClientServices", "GroupRelationships", "Appointments" })
				Assert.Equal(0L, Run.Sql("SELECT COUNT(*) FROM " + table + " WHERE ClientID = 3"));
			// Two client services remain in total, both belonging to other clients.
			Assert.Equal(2L, Run.Sql("SELECT COUNT(*) FROM ClientServices"));
		}

		[Fact]
		public void TheErrorLogListsDeletesAndSaves()
		{
			ErrorlogForm log = new ErrorlogForm();
			log.Show();
			ListView errors = FormDriver.Field<ListView>(log, "listView1");
			// Sub-item 1 holds the error text.
			Assert.Equal(new[] { "first", "second" }, errors.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).OrderBy(t => t));

			errors.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == "first").Selected = true;
			FormDriver.Handler(log, "ToolStripDeleteClick");
			Assert.Equal("second", Assert.Single(errors.Items.Cast<ListViewItem>()).SubItems[1].Text);
			log.Close();

			// group_concat joins the remaining errors, so only second must be left.
			Assert.Equal("second", Run.Sql("SELECT group_concat(Error) FROM Errors"));
		}

		private ListViewItem Item(string name)
		{
			// Throws if no client or more than one client has this name.
			return list.Items.Cast<ListViewItem>().Single(i => i.Text == name);
		}

		private Label[] Labels(string detail)
		{
			// The labels live in the named detail control's panel3.
			return FormDriver.Field<Control>(FormDriver.Field<DetailControl>(panel, detail), "panel3").Controls.Cast<Label>().ToArray();
		}
	}
}
