using System;

namespace Galnelin.Executables.N100003a.Data
{
	/// <summary>
	/// A client's address: the part before the provider's extension, and the provider.
	/// </summary>
	internal class AddressFetcher : TableQuery
	{
		private bool isempty;
		private int providerid;
		private string address;

		internal AddressFetcher() : base("Addresses", "AddressID")
		{
		}

		/// <summary>
		/// True when the address was not found.
		/// </summary>
		internal bool IsEmpty { get { return this.isempty; } }
		internal int ProviderID { get { return this.providerid; } }
		internal string Address { get { return this.address; } }

		internal void Fetch(int addressid)
		{
			object providerid = this.Read(addressid, "ProviderID");
			this.isempty = (providerid == null);
			this.providerid = Convert.ToInt32(providerid);
			this.address = Convert.ToString(this.Read(addressid, "Address"));
		}
	}
}
