/*
 * Tests the client editor on client 2, who starts with no telephone numbers and no services. Open
 * loads that client into a new editor and shows it. A test then answers the telephone or service
 * dialog, and Save presses OK, checks the result and closes the editor. Each change is checked
 * with Run.Sql and by opening the editor again.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galnelin.Executables.N10010;
using Galnelin.Executables.N10010.Forms;
using Galnelin.Tests;
using Xunit;

namespace Galnelin.Futures.Tests
{
	/// <summary>
	/// The client editor's telephone numbers and services, each change saved by OK and seen again
	/// after reopening. Bob Baker (client 2) has none at the start.
	/// </summary>
	public class ClientEditorTests
	{
		/// <summary>
		/// Reading Run.Folder makes Run's set-up run before the first test.
		/// </summary>
		public ClientEditorTests()
		{
			// Run's set-up starts Futures.
			Assert.True(Directory.Exists(Run.Folder));
		}

		[Fact]
		public void ATelephoneNumberIsAddedEditedAndRemoved()
		{
			// The refusal messages are captured inside the dialog callback and checked after the
			// save.
			List<string> refused = null;
			ClientEditorForm cef = Open();
			FormDriver.WithDialogs(() => FormDriver.Handler(cef, "BAddTelephoneClick"), f =>
			{
				// The message box is answered with OK, and the dialog stays open for the values
				// entered next.
				refused = FormDriver.Messages(() => FormDriver.Handler(f, "BOKClick"), DialogResult.OK);
				((TelephoneEditorForm)f).Number = "555-0102";
				((TelephoneEditorForm)f).Description = "home";
				FormDriver.Handler(f, "BOKClick");
			});
			Save(cef);
			// An empty number is refused, and the dialog stays open.
			Assert.Equal(new[] { "Telephone number is required." }, refused);
			// The three columns are joined with spaces; the new number is not the default, so
			// IsDefault is 0.
			Assert.Equal("555-0102 home 0", Run.Sql("SELECT Number || ' ' || Description || ' ' || IsDefault FROM Telephones WHERE ClientID = 2"));

			cef = Open();
			Assert.Equal("555-0102", Item(cef, "lvTelephones").Text);
			FormDriver.WithDialogs(() => FormDriver.Handler(cef, "BEditTelephoneClick"), f =>
			{
				((TelephoneEditorForm)f).IsDefault = true;
				FormDriver.Handler(f, "BOKClick");
			});
			Save(cef);
			Assert.Equal("555-0102 home 1", Run.Sql("SELECT Number || ' ' || Description || ' ' || IsDefault FROM Telephones WHERE ClientID = 2"));

			cef = Open();
			// Selects the one number so that Remove acts on it.
			Item(cef, "lvTelephones");
			FormDriver.Handler(cef, "BRemoveTelephoneClick");
			Save(cef);
			// The count comes back as a long, hence 0L.
			Assert.Equal(0L, Run.Sql("SELECT COUNT(*) FROM Telephones WHERE ClientID = 2"));
		}

		[Fact]
		public void AClientServicesStatusPriorityAndAddressAreSaved()
		{
			// Seeds service 20 at address 20, plus a second address, 21, for the same client.
			Run.Sql(@"INSERT INTO ClientServices (ClientServiceID, ClientID, ServiceID, AddressID, Status, Priority) VALUES (20, 2, 2, 20, 0, 0);
				INSERT INTO Addresses (AddressID, ClientID, Address, IsDefault) VALUES (20, 2, 'bob', 1), (21, 2, 'bob2', 0)");

			ClientEditorForm cef = Open();
			Assert.Equal("bob", Item(cef, "lvServices").SubItems[4].Text);
			FormDriver.WithDialogs(() => FormDriver.Handler(cef, "BEditServiceClick"), f =>
			{
				ClientServiceEditorForm csef = (ClientServiceEditorForm)f;
				csef.Status = ClientServiceStatus.Inactive;
				csef.Priority = PriorityType.High;
				ComboBox emails = FormDriver.Field<ComboBox>(f, "cEmailAddress");
				// Chooses the combo entry whose text is bob2, which is address 21.
				emails.SelectedItem = emails.Items.Cast<object>().Single(a => a.ToString() == "bob2");
				FormDriver.Handler(f, "BOKClick");
			});
			Save(cef);
			// The result is read and the row deleted before the assertion, so a failing check
			// still leaves the row count as the other tests expect.
			object saved = Run.Sql("SELECT Status || ' ' || Priority || ' ' || AddressID FROM ClientServices WHERE ClientServiceID = 20");
			// The other tests count the client services.
			Run.Sql("DELETE FROM ClientServices WHERE ClientServiceID = 20");

			// Inactive is stored as 1 and High as 2, and the address is now 21.
			Assert.Equal("1 2 21", saved);
		}

		private static ClientEditorForm Open()
		{
			ClientEditorForm cef = new ClientEditorForm();
			cef.LoadClient(2);
			cef.Show();
			return cef;
		}

		/// <summary>
		/// OK, then closing, which the dialog's caller does.
		/// </summary>
		private static void Save(ClientEditorForm cef)
		{
			FormDriver.Handler(cef, "BOKClick");
			Assert.Equal(DialogResult.OK, cef.DialogResult);
			cef.Close();
			cef.Dispose();
		}

		/// <summary>
		/// Selects the list's only item.
		/// </summary>
		private static ListViewItem Item(ClientEditorForm cef, string list)
		{
			// Fails unless the list has exactly one item.
			ListViewItem item = Assert.Single(FormDriver.Field<ListView>(cef, list).Items.Cast<ListViewItem>());
			item.Selected = true;
			return item;
		}
	}
}
