using System;

using Galnelin.Frameworks.N400005.Data;

namespace Galnelin.Executables.N10010.Policy
{
	/// <summary>
	/// Base of the policies: each keeps its tables in a data set of its own, named DataSetName,
	/// from construction until Close.
	/// </summary>
	internal abstract class BasePolicy
	{
		protected DataSet data;

		protected BasePolicy()
		{
			data = Framework.CreateDataSet(DataSetName, Properties.DataProvider, ResidencyType.Resident);
		}

		protected abstract string DataSetName { get; }

		internal bool HasChanges
		{
			get { return data.HasChanges; }
		}

		internal virtual void Save()
		{
			data.Save();
		}

		/// <summary>
		/// Unsaved changes are dropped. Removing the tables also drops the framework's foreign keys
		/// between them.
		/// </summary>
		internal void Close()
		{
			data.Tables.RemoveRange(data.Tables.ToArray());
			Framework.Remove(data);
		}
	}
}
