using System;
using System.Windows.Forms;

using Galnelin.Executables.N10010.Database.Edit.Clients;
using Galnelin.Executables.N10010.Database.Edit.EMail;
using Galnelin.Executables.N10010.Database.Edit.Service;
using Galnelin.Executables.N10010.Database.Edit.Telephones;
using Galnelin.Frameworks.N400005.Data;

namespace Galnelin.Executables.N10010.Forms
{
	/// <summary>
	/// Edits one client, or a new one, with its telephone numbers and its services. OK saves them
	/// all; the data set lives until the form closes, so one editor is open at a time.
	/// </summary>
	internal partial class ClientEditorForm : Form
	{
		private DataSet data;
		private ClientList clients;
		private ClientList.Client client;
		private TelephoneList telephones;
		private ClientServiceList services;
		private EmailAddresses addresses;
		private ForeignKeyRelation clienttelephones;

		internal ClientEditorForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

			data = Framework.CreateDataSet("clienteditor", Properties.DataProvider, ResidencyType.Resident);
			clients = new ClientList();
			telephones = new TelephoneList();
			services = new ClientServiceList();
			addresses = new EmailAddresses();
			data.Tables.AddRange(new DataTable[] { clients, telephones, services, addresses });

			// A new client's numbers take the identity its insert gives it.
			clienttelephones = new ForeignKeyRelation("clienttelephones", clients, "ClientID", telephones, "ClientID", AcceptRejectRule.Cascade);
			Framework.ForeignKeys.Add(clienttelephones);
		}

		/// <summary>
		/// Loads the client with this id into the fields; -1 starts a new client.
		/// </summary>
		internal void LoadClient(int clientid)
		{
			if (clientid == -1)
			{
				client = clients.NewClient();
				clients.Add(client);
				return;
			}

			clients.ClientFilter = clientid;
			telephones.ClientFilter = clientid;
			services.ClientFilter = clientid;
			addresses.FilterMode = EmailAddresses.FilterField.ClientID;
			addresses.Filter = new int[] { clientid };
			data.Load();

			client = (ClientList.Client)clients.Rows[0];
			tName.Text = client.FullName;
			tAddress.Text = client.Address;
			tCity.Text = client.City;
			tState.Text = client.State;
			tPostalCode.Text = client.PostalCode;
			LoadTelephones();
			LoadServices();
		}

		private void LoadTelephones()
		{
			lvTelephones.Items.Clear();
			foreach (TelephoneList.Telephone phone in new DataView(telephones, DataRowState.Original | DataRowState.Added | DataRowState.Modified).Rows)
			{
				ListViewItem item = new ListViewItem(phone.Number);
				item.Tag = phone;
				item.SubItems.Add(phone.Description);
				item.SubItems.Add(phone.IsDefault ? "Yes" : string.Empty);
				lvTelephones.Items.Add(item);
			}
		}

		/// <summary>
		/// The address column shows the client's address the service sends to.
		/// </summary>
		private void LoadServices()
		{
			lvServices.Items.Clear();
			foreach (ClientServiceList.ClientService service in services.Rows)
			{
				ListViewItem item = new ListViewItem(service.ServiceName);
				item.Tag = service;
				item.SubItems.Add(service.Date.ToString());
				item.SubItems.Add(service.Status.ToString());
				item.SubItems.Add(service.Priority.ToString());
				item.SubItems.Add(string.Empty);
				foreach (EmailAddresses.EmailAddress address in addresses.Rows)
				{
					if (address.AddressID == service.AddressID)
						item.SubItems[4].Text = address.Address;
				}
				lvServices.Items.Add(item);
			}
		}

		void BAddTelephoneClick(object sender, EventArgs e)
		{
			TelephoneEditorForm tef = new TelephoneEditorForm();
			if (tef.ShowDialog(this) == DialogResult.OK)
			{
				telephones.Add(telephones.NewTelephone(client.ClientID, tef.Number, tef.Description, tef.IsDefault));
				LoadTelephones();
			}
			tef.Dispose();
		}

		void BEditTelephoneClick(object sender, EventArgs e)
		{
			if (lvTelephones.SelectedItems.Count == 0)
				return;

			TelephoneList.Telephone phone = (TelephoneList.Telephone)lvTelephones.SelectedItems[0].Tag;
			TelephoneEditorForm tef = new TelephoneEditorForm();
			tef.Number = phone.Number;
			tef.Description = phone.Description;
			tef.IsDefault = phone.IsDefault;
			if (tef.ShowDialog(this) == DialogResult.OK)
			{
				phone.Number = tef.Number;
				phone.Description = tef.Description;
				phone.IsDefault = tef.IsDefault;
				LoadTelephones();
			}
			tef.Dispose();
		}

		/// <summary>
		/// The number is marked deleted; saving the client removes it.
		/// </summary>
		void BRemoveTelephoneClick(object sender, EventArgs e)
		{
			if (lvTelephones.SelectedItems.Count == 0)
				return;

			((TelephoneList.Telephone)lvTelephones.SelectedItems[0].Tag).Delete();
			LoadTelephones();
		}

		/// <summary>
		/// The editor preselects the client's default address; without one the service keeps its
		/// address.
		/// </summary>
		void BEditServiceClick(object sender, EventArgs e)
		{
			if (lvServices.SelectedItems.Count == 0)
				return;

			ClientServiceList.ClientService service = (ClientServiceList.ClientService)lvServices.SelectedItems[0].Tag;
			ClientServiceEditorForm csef = new ClientServiceEditorForm();
			csef.ServiceName = service.ServiceName;
			csef.Date = service.Date;
			csef.Status = service.Status;
			csef.Priority = service.Priority;
			csef.LoadEmails(Array.ConvertAll<DataRow, EmailAddresses.EmailAddress>(addresses.Rows.ToArray(), r => (EmailAddresses.EmailAddress)r));
			if (csef.ShowDialog(this) == DialogResult.OK)
			{
				service.Status = csef.Status;
				service.Priority = csef.Priority;
				if (csef.DefaultEmail != null)
					service.AddressID = csef.DefaultEmail.AddressID;
				LoadServices();
			}
			csef.Dispose();
		}

		/// <summary>
		/// After OK on a new client, the identity the database gave it.
		/// </summary>
		internal int ClientID
		{
			get { return client.ClientID; }
		}

		/// <summary>
		/// The OK button has no DialogResult of its own, so the dialog stays open until a name is
		/// entered.
		/// </summary>
		void BOKClick(object sender, EventArgs e)
		{
			if (tName.Text == string.Empty)
			{
				MessageBox.Show("Name is required.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				tName.Focus();
				return;
			}

			client.FullName = tName.Text;
			client.Address = tAddress.Text;
			client.City = tCity.Text;
			client.State = tState.Text;
			client.PostalCode = tPostalCode.Text;
			data.Save();

			DialogResult = DialogResult.OK;
		}

		void ClientEditorLoad(object sender, EventArgs e)
		{
			Properties.Settings.SetFormLocation(this);
		}

		void ClientEditorFormClosing(object sender, FormClosingEventArgs e)
		{
			Framework.Remove(data);
			Framework.ForeignKeys.Remove(clienttelephones);
			Properties.Settings.StoreFormLocation(this);
		}
	}
}
