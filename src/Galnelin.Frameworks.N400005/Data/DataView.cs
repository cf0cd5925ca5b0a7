/*
 * Takes a snapshot, at construction, of the rows of a table whose state fits a mask. Later Sort
 * and Filter calls reorder or narrow that private array and leave the table untouched. Filtering
 * asks each row, through IFilterComparable, whether a named property matches a value.
 */
using System;
using System.Collections.Generic;
using Galnelin.Frameworks.N400005.Interfaces;

namespace Galnelin.Frameworks.N400005.Data
{
    /// <summary>
    /// Provides a filterable data view of a DataTable
    /// </summary>
    public class DataView
    {
        private DataTable table;
        private DataRow[] rows;

        /// <summary>
        /// A row is kept when every bit of its RowState is also set in state, so state can combine
        /// several flags. Rows added to the table afterwards are not seen.
        /// </summary>
        public DataView(DataTable table, DataRowState state)
        {
            if (table == null) { throw new InvalidOperationException("DataTable cannot be null"); }
            this.table = table;

            this.rows = Array.FindAll(this.table.Rows.ToArray(),
                delegate(DataRow r)
                {
                    return ((state) & r.RowState) == r.RowState;
                });
        }

        public DataTable Table
        {
            get { return this.table; }
        }
        public DataRow this[int index]
        {
            get { return this.rows[index]; }
        }
        public int Count
        {
            get { return this.rows.Length; }
        }
        public DataRow[] Rows
        {
            get { return this.rows; }
        }

        public void Sort(System.Collections.IComparer comparer)
        {
            Array.Sort(this.rows, comparer);
        }
        public void Sort()
        {
            // With no comparer, Array.Sort needs the rows to implement IComparable and throws
            // InvalidOperationException otherwise.
            Array.Sort(this.rows);
        }

        public void Filter(string propertyname, object value)
        {
            // The default comparer uses the current culture's comparison rules.
            this.Filter(propertyname, value, new System.Collections.Comparer(System.Globalization.CultureInfo.CurrentCulture));
        }
        public void Filter(string propertyname, object value, System.Collections.Comparer comparer)
        {
            List<DataRow> matches = new List<DataRow>();
            foreach (DataRow r in this.rows)
            {
                // A single row without the interface aborts the filter; rows stays unchanged
                // because it is only replaced after the loop.
                if (!(r is IFilterComparable)) { throw new InvalidCastException("Row does not implement IFilterComparable"); }
                if (((IFilterComparable)r).HasValue(propertyname, value, comparer))
                {
                    matches.Add(r);
                }
            }
            // Filters compose: each call narrows the result of the previous one.
            this.rows = matches.ToArray();
        }
    }
}
