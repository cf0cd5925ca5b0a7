using System;

namespace Galnelin.Executables.N100003a.Data
{
	/// <summary>
	/// An SMS gateway: mail to number@Extension reaches the telephone.
	/// </summary>
	internal class ProviderFetcher : TableQuery
	{
		private bool isempty;
		private string extension;

		internal ProviderFetcher() : base("Providers", "ProviderID")
		{
		}

		/// <summary>
		/// True when the provider was not found.
		/// </summary>
		internal bool IsEmpty { get { return this.isempty; } }
		internal string Extension { get { return this.extension; } }

		internal void Fetch(int providerid)
		{
			object extension = this.Read(providerid, "Extension");
			this.isempty = (extension == null);
			this.extension = Convert.ToString(extension);
		}
	}
}
