using System;

using Galnelin.Executables.N10010.Database.Readonly.Clients;
using Galnelin.Frameworks.N400005.Data;

namespace Galnelin.Executables.N10010.Policy
{
	/// <summary>
	/// The clients as the administration windows list them, loaded anew by GetClients when a
	/// window opens.
	/// </summary>
	internal static class Client
	{
		private static MiniClientList clients;

		/// <summary>
		/// Every client, sorted by name.
		/// </summary>
		internal static MiniClientList.Client[] GetClients()
		{
			clients = new MiniClientList();
			DataSet data = Framework.CreateDataSet("miniclients", Properties.DataProvider, ResidencyType.Visitor);
			data.Tables.Add(clients);
			data.Load();

			DataView view = new DataView(clients, DataRowState.Original);
			view.Sort();
			return Array.ConvertAll<DataRow, MiniClientList.Client>(view.Rows, r => (MiniClientList.Client)r);
		}

		/// <summary>
		/// Null when the client is not among those the last GetClients loaded.
		/// </summary>
		internal static MiniClientList.Client FindClient(int clientid)
		{
			foreach (MiniClientList.Client client in clients.Rows)
			{
				if (client.ClientID == clientid)
				{
					return client;
				}
			}
			return null;
		}
	}
}
