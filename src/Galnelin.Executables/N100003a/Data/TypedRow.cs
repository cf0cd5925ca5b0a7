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

		/// <summary>
		/// Sets a field as the framework tracks changes: a loaded row becomes Modified.
		/// </summary>
		protected void Set<T>(ref T field, T value)
		{
			DataRowChangingEventArgs e = this.RowChangingEvent(value);
			if (e.Cancel) return;
			object old = field;
			field = value;
			this.OnChanged(e, old);
		}
	}
}
