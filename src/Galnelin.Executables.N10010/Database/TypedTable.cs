using System;
using System.Data;
using System.Net;
using System.Reflection;

using Galnelin.Frameworks.N400005.Data;
using Galnelin.Interfaces.N200015;

namespace Galnelin.Executables.N10010.Database
{
	/// <summary>
	/// Base of the typed tables: the provider reads a row's values through the row properties that
	/// Fields names. Every table loads; it saves the kinds of change it allows.
	/// </summary>
	internal abstract class TypedTable : Galnelin.Frameworks.N400005.Data.DataTable, IDataCollection
	{
		/// <summary>
		/// Keeps the table in its data set after each load, so it can be loaded again.
		/// </summary>
		internal void KeepResident()
		{
			Residency = ResidencyType.Resident;
		}

		#region IDataCollection Members

		public bool SupportsOperation(OperationType operation)
		{
			switch (operation)
			{
				case OperationType.Load:
					return true;
				case OperationType.Insert:
					return AllowAdditions;
				case OperationType.Update:
					return AllowEdits;
				case OperationType.Delete:
					return AllowDeletions;
			}
			return false;
		}

		public abstract string DbObject();

		/// <summary>
		/// The key comes first; the order is the order of the row's [Constructor(0)] parameters.
		/// </summary>
		public abstract DataField[] Fields();

		/// <summary>
		/// Null loads every row.
		/// </summary>
		public virtual DataCriteria[] Criteria()
		{
			return null;
		}

		public CommandType ProcedureType
		{
			get { return CommandType.Text; }
		}

		/// <summary>
		/// Called only with the identity an insert gave the row's key.
		/// </summary>
		public void UpdateField(DataField field, object row, object value)
		{
			((TypedRow)row).id = Convert.ToInt32(value);
		}

		public object GetFieldValue(DataField field, object row)
		{
			return row.GetType().GetProperty(field.Field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(row, null);
		}

		public NetworkCredential Credentials
		{
			get { return Properties.DataCredentials; }
		}

		#endregion
	}

	/// <summary>
	/// Base of the typed rows, holding the int key.
	/// </summary>
	internal abstract class TypedRow : Galnelin.Frameworks.N400005.Data.DataRow
	{
		/// <summary>
		/// The key: the stored identity, or a new row's temporary negative id until its insert.
		/// </summary>
		internal int id;

		protected override object GetID()
		{
			return id;
		}

		/// <summary>
		/// Sets a field as the framework tracks changes: a loaded row becomes Modified.
		/// </summary>
		protected void Set<T>(ref T field, T value)
		{
			DataRowChangingEventArgs e = RowChangingEvent(value);
			if (e.Cancel)
				return;

			object old = field;
			field = value;
			OnChanged(e, old);
		}
	}
}
