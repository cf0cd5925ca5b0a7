using System;
using System.Windows.Forms;

using Galnelin.Executables.N10010.Database.Edit.Clients;
using Galnelin.Frameworks.N400005.Data;

namespace Galnelin.Executables.N10010.Forms
{
	/// <summary>
	/// Edits one client, or a new one. OK saves; the data set lives until the form closes, so one
	/// editor is open at a time.
	/// </summary>
	internal partial class ClientEditorForm : Form
	{
		private DataSet data;
		private ClientList clients;
		private ClientList.Client client;

		internal ClientEditorForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

			data = Framework.CreateDataSet("clienteditor", Properties.DataProvider, ResidencyType.Resident);
			clients = new ClientList();
			data.Tables.Add(clients);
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
			data.Load();

			client = (ClientList.Client)clients.Rows[0];
			tName.Text = client.FullName;
			tAddress.Text = client.Address;
			tCity.Text = client.City;
			tState.Text = client.State;
			tPostalCode.Text = client.PostalCode;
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
			Properties.Settings.StoreFormLocation(this);
		}
	}
}
