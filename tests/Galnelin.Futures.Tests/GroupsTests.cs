/*
 * Drives the groups administration window opened from the main window through its private
 * handlers, and checks each result both in the window and in the database. The test opens the
 * window twice through Groups, each time answering the modal windows it raises with nested
 * FormDriver.WithDialogs calls, while Call, Select and Names reach private members by reflection.
 * The first pass creates a group, fills it and saves it. The second renames it, empties it and
 * removes it. After each pass the main panel's group labels for the selected client are checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galnelin.Executables.N10010.Controls;
using Galnelin.Executables.N10010.Database;
using Galnelin.Executables.N10010.Forms;
using Galnelin.Frameworks.N400005.Data;
using Galnelin.Tests;
using Xunit;
using Client = Galnelin.Executables.N10010.Policy.Client;

namespace Galnelin.Futures.Tests
{
	/// <summary>
	/// The groups window as the main window's menu opens it, driven through its own handlers.
	/// </summary>
	public class GroupsTests
	{
		[Fact]
		public void AGroupIsMadeFilledEmptiedRenamedAndRemovedAndStaysSoAfterReopening()
		{
			Assert.True(Directory.Exists(Run.Folder));
			MainForm main = new MainForm();
			main.Show();
			MainPanelControl panel = FormDriver.Field<MainPanelControl>(main, "mainPanel");
			try
			{
				// Ann Archer is client 1, the client Drag carries, and the seed data puts her in
				// Friends; the group labels checked after each pass are those shown for this
				// selected client.
				Select(panel.listView1, "Ann Archer");

				Groups(main, f =>
				{
					// Nothing is selected yet: keys on the clients and drops do nothing.
					Select(FormDriver.Field<ListView>(f, "rightlistview"), "Bob Baker");
					Call(f, "ClientListKeyDown", new KeyEventArgs(Keys.Insert));
					Call(f, "RelationshipsDragDrop", Drag(1));

					// Every timer started by an enclosing WithDialogs also sees the message box
					// that BSaveClick raises, so this answer ignores anything but the GroupForm.
					FormDriver.WithDialogs(() => FormDriver.Handler(f, "toolStripNewClicked"), g =>
					{
						if (!(g is GroupForm))
							return;
						// Saving with the name box still empty is refused with a message, and the
						// same dialog is then filled in and saved again.
						Assert.Contains("Name is required", FormDriver.Messages(() => FormDriver.Handler(g, "BSaveClick"), DialogResult.OK));
						FormDriver.Field<TextBox>(g, "textBox1").Text = "Walkers";
						FormDriver.Handler(g, "BSaveClick");
					});
					Assert.Equal("Clients in group Walkers", FormDriver.Field<Label>(f, "leftlabel").Text);

					// Insert adds the client selected in the right list (Bob) and the drop adds
					// client 1 (Ann); a second Insert of Bob is refused with a message, so a
					// client is listed once per group.
					Call(f, "ClientListKeyDown", new KeyEventArgs(Keys.Insert));
					Call(f, "RelationshipsDragDrop", Drag(1));
					Assert.Equal(new[] { "Client Bob Baker already is in group Walkers" },
						FormDriver.Messages(() => Call(f, "ClientListKeyDown", new KeyEventArgs(Keys.Insert)), DialogResult.OK));
					Assert.Equal(new[] { "Ann Archer", "Bob Baker" }, Names(f));

					Select(FormDriver.Field<ListView>(f, "leftlistview"), "Bob Baker");
					// Delete takes the selected member out; the save below makes this last, since
					// the second pass finds only Ann.
					Call(f, "RelationshipListKeyDown", new KeyEventArgs(Keys.Delete));
					Assert.Equal(new[] { "Ann Archer" }, Names(f));

					Call(f, "ToolStripSaveClick", EventArgs.Empty);
					// With everything saved, closing asks nothing, so the No answer is never used.
					Assert.Empty(FormDriver.Messages(() => f.Close(), DialogResult.No));
				});
				Assert.Equal(new[] { "Friends", "Walkers" }, GroupLabels(panel));

				Groups(main, f =>
				{
					ComboBox groups = FormDriver.Field<ComboBox>(f, "comboBox1");
					// Picking Walkers loads its saved members, which shows that the first pass
					// stored Bob's removal.
					groups.SelectedItem = groups.Items.Cast<object>().Single(g => g.ToString() == "Walkers");
					Assert.Equal(new[] { "Ann Archer" }, Names(f));

					// The edit dialog opens with the group's current name.
					FormDriver.WithDialogs(() => FormDriver.Handler(f, "toolStripEditClicked"), g =>
					{
						Assert.Equal("Walkers", FormDriver.Field<TextBox>(g, "textBox1").Text);
						FormDriver.Field<TextBox>(g, "textBox1").Text = "Runners";
						FormDriver.Handler(g, "BSaveClick");
					});
					// Dropping client 1 on the trash empties the group; after the save there are
					// no member rows for Runners, yet the group row remains under its new name.
					Call(f, "TrashDragDrop", Drag(1));
					Assert.Empty(Names(f));
					Call(f, "ToolStripSaveClick", EventArgs.Empty);
					Assert.Equal(0L, Run.Sql("SELECT COUNT(*) FROM ClientGroupList WHERE GroupName = 'Runners'"));
					Assert.Equal(1L, Run.Sql("SELECT COUNT(*) FROM Groups WHERE GroupName = 'Runners'"));

					// Removing the group takes it out of the combo box and resets the left label,
					// but it reaches the database only once the close prompt is answered Yes, as
					// the check after this pass shows.
					FormDriver.Handler(f, "toolStripRemoveClicked");
					Assert.Equal(new[] { "Friends" }, groups.Items.Cast<object>().Select(g => g.ToString()));
					Assert.Equal("Relationships", FormDriver.Field<Label>(f, "leftlabel").Text);
					Assert.Equal(new[] { "Save changes?" }, FormDriver.Messages(() => f.Close(), DialogResult.Yes));
				});
				Assert.Equal(0L, Run.Sql("SELECT COUNT(*) FROM Groups WHERE GroupName IN ('Walkers', 'Runners')"));
				Assert.Equal(new[] { "Friends" }, GroupLabels(panel));
			}
			finally
			{
				// The data framework is shared by every test in the run, so the data set named
				// clientdisplay is taken out of it here whether the test passed or failed.
				main.Close();
				main.Dispose();
				Framework.Remove(Framework.DataSets.FindByName("clientdisplay"));
			}
		}

		/// <summary>
		/// Opens the groups window from the menu and drives it with answer.
		/// </summary>
		private static void Groups(MainForm main, Action<Form> answer)
		{
			// Every modal window raised while the groups window is open, nested dialogs and
			// message boxes included, also reaches this answer, so only the
			// GroupAdministrationForm itself is passed on.
			FormDriver.WithDialogs(() => FormDriver.Handler(main, "GroupsClick"), f =>
			{
				if (f is GroupAdministrationForm)
					answer(f);
			});
		}

		/// <summary>
		/// What the window's drags carry: the clients as IViewItem[].
		/// </summary>
		private static DragEventArgs Drag(int clientid)
		{
			// The data object holds an array with client 1, with no key state, at point zero,
			// allowing all effects and proposing Copy.
			return new DragEventArgs(new DataObject(new IViewItem[] { Client.FindClient(clientid) }), 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy);
		}

		/// <summary>
		/// Calls a handler of the form or of its base classes.
		/// </summary>
		private static void Call(object o, string name, EventArgs e)
		{
			// GetMethod with NonPublic and DeclaredOnly finds a private handler only on the class
			// that declares it, so the loop climbs base types until one does; if none does, t
			// becomes null and the next lookup throws NullReferenceException. The handler is given
			// a null sender.
			Type t = o.GetType();
			while (t.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) == null)
				t = t.BaseType;
			t.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Invoke(o, new object[] { null, e });
		}

		private static void Select(ListView list, string name)
		{
			list.SelectedItems.Clear();
			// Clears the selection first so only name is selected; Single throws unless exactly
			// one item has that text.
			list.Items.Cast<ListViewItem>().Single(i => i.Text == name).Selected = true;
		}

		private static string[] Names(Form f)
		{
			return FormDriver.Field<ListView>(f, "leftlistview").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
		}

		private static string[] GroupLabels(MainPanelControl panel)
		{
			// Every child of panel3 in the group detail control is cast to Label, and the texts
			// are sorted so the check does not depend on their order.
			return FormDriver.Field<Control>(FormDriver.Field<DetailControl>(panel, "groupdetail"), "panel3").Controls.Cast<Label>().Select(l => l.Text).OrderBy(t => t).ToArray();
		}
	}
}
