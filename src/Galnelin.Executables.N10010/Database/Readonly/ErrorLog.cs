/*
 * Loads every row of the Errors table, because Criteria is not overridden and the base returns
 * null. The rows are read-only ErrorItems keyed by ErrorID. Deletion is the only change enabled,
 * and Delete finds the row by id among the loaded rows.
 */
using System;

using Galnelin.Frameworks.N400005.Attributes;
using Galnelin.Interfaces.N200015;

namespace Galnelin.Executables.N10010.Database.Readonly.Errors
{
	/// <summary>
	/// The stored errors. They are never edited, only deleted.
	/// </summary>
	internal class ErrorLog : TypedTable
	{
		internal ErrorLog()
		{
			Deletions_Allowed = true;
		}

		protected override Type GetMemberType()
		{
			return typeof(ErrorItem);
		}

		public override string DbObject()
		{
			return "Errors";
		}

		public override DataField[] Fields()
		{
			return new DataField[] {
				new DataField("ErrorID", typeof(int), true),
				new DataField("Date", typeof(DateTime), false),
				new DataField("Error", typeof(string), false) };
		}

		/// <summary>
		/// Marks the error deleted; saving the data set removes it.
		/// </summary>
		internal void Delete(int errorid)
		{
			// This is a linear scan over the loaded rows. An id that is not loaded does nothing,
			// and the return means only the first match is marked.
			foreach (ErrorItem item in Rows)
			{
				if (item.ErrorID == errorid)
				{
					item.Delete();
					return;
				}
			}
		}

		internal class ErrorItem : TypedRow
		{
			private DateTime date;
			private string error;

			[Constructor(0)]
			internal ErrorItem(int errorid, DateTime date, string error)
			{
				id = errorid;
				this.date = date;
				this.error = error;
			}

			internal int ErrorID { get { return id; } }
			internal DateTime Date { get { return date; } }
			internal string Error { get { return error; } }
		}
	}
}
