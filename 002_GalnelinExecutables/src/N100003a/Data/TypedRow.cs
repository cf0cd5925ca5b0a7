using Galnelin.Frameworks.N400005.Data;

namespace Galnelin.Executables.N100003a.Data
{
	/// <summary>
	/// Base of the Courier's rows: the key is the table's identity column.
	/// </summary>
	internal abstract class TypedRow : DataRow
	{
		private int id;

		protected TypedRow(int id)
		{
			this.id = id;
		}

		/// <summary>
		/// Set only when an inserted row gets its identity, so it bypasses the edit check.
		/// </summary>
		internal int ID
		{
			get { return this.id; }
			set { this.id = value; }
		}

		protected override object GetID()
		{
			return this.id;
		}
	}
}
