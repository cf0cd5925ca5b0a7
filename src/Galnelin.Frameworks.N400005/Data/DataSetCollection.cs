/*
 * Holds the framework's DataSet instances in the base class's List. Adding and removing are
 * internal, while lookup, indexing and Clear are public. Removing a set first detaches each of its
 * tables through the table collection, so the framework keys and relations tied to those tables
 * are dropped too.
 */
using System;
using System.Collections.Generic;

namespace Galnelin.Frameworks.N400005.Data
{
    public class DataSetCollection : InternalDataCollectionBase
    {
        internal DataSetCollection() : base() { }

        public DataSet this[int index]
        {
            get { return (DataSet)this.List[index]; }
        }
        internal void Add(DataSet ds) { this.List.Add(ds); }
        /// <summary>
        /// Case-sensitive comparison; returns the first set with that name, or null if none
        /// matches.
        /// </summary>
        public DataSet FindByName(string name)
        {
            foreach (DataSet ds in this.List)
            {
                if (0 == String.Compare(ds.Name, name, false)) { return ds; }
            }
            return null;
        }
        internal void Remove(DataSet ds) { 
            // The tables are copied first because Tables.Remove changes the collection that would
            // otherwise be enumerated.
            List<DataTable> arr = new List<DataTable>();
            arr.AddRange(ds.Tables.ToArray());
            foreach (DataTable t in arr)
            {
                ds.Tables.Remove(t);
            }
            this.List.Remove(ds); 
        }
        /// <summary>
        /// Removes each set on its own so that its tables are detached, then clears the list.
        /// </summary>
        public void Clear() { 
            List<DataSet> arr = new List<DataSet>();
            arr.AddRange(ToArray());
            foreach (DataSet ds in arr)
            {
                this.Remove(ds);
            }
            this.List.Clear(); 
        }
        public DataSet[] ToArray() { return (DataSet[])this.List.ToArray(typeof(DataSet)); }
        public bool Contains(DataSet ds) { return this.List.Contains(ds); }
    }
}
