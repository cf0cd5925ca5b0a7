/*
 * Holds the tables of one DataSet and keeps each table's Parent pointing back at this collection,
 * so a table belongs to at most one collection at a time. Change checks, accepts and rejects walk
 * every table. Removing a table also drops every framework-wide foreign key and data relation that
 * contains it, then clears its Parent so it can be added elsewhere.
 */
using System;
using System.Collections.Generic;

namespace Galnelin.Frameworks.N400005.Data
{
    public class DataTableCollection : InternalDataCollectionBase
    {
        DataSet ds;
        internal DataTableCollection(DataSet ds) : base() { this.ds = ds; }

        /// <summary>
        /// Stops at the first table that has changes; an empty collection gives false.
        /// </summary>
        internal bool HasChanges
        {
            get
            {
                foreach (DataTable table in this.List)
                {
                    if (table.HasChanges) { return true; }
                }
                return false;
            }
        }
        public DataSet DataSet
        {
            get { return this.ds; }
        }
        public DataTable this[int index]
        {
            get { return (DataTable)this.List[index]; }
        }

        internal void AcceptChanges()
        {
            foreach (DataTable dt in this.List)
            {
                dt.AcceptChanges();
            }
        }
        internal void RejectChanges()
        {
            foreach (DataTable dt in this.List)
            {
                dt.RejectChanges();
            }
        }

        /// <summary>
        /// Case-sensitive comparison; returns the first match, or null if none matches.
        /// </summary>
        public DataTable FindByName(string name)
        {
            foreach (DataTable table in this.List)
            {
                if (0 == String.Compare(table.Name, name, false)) { return table; }
            }
            return null;
        }
        /// <summary>
        /// Matches only the exact type, so a table of a subclass of datatabletype is not found.
        /// </summary>
        public DataTable FindType(Type datatabletype)
        {
            foreach (DataTable table in this.List)
            {
                if (table.GetType().Equals(datatabletype)) { return table; }
            }
            return null;
        }
        /// <summary>
        /// Throws whenever Parent is set, even if the table is already in this same collection.
        /// Parent is set before the table is listed.
        /// </summary>
        public void Add(DataTable table) 
        {
            if (table.Parent != null)
            {
                throw new InvalidOperationException("DataTable already belongs to another DataSet");
            }
            table.Parent = this; 
            this.List.Add(table); 
        }
        /// <summary>
        /// Stops at the first table that already has a parent; the tables before it stay added.
        /// </summary>
        public void AddRange(DataTable[] tables)
        {
            foreach (DataTable t in tables)
            {
                this.Add(t);
            }
        }
        public DataTable[] ToArray() { return (DataTable[])this.List.ToArray(typeof(DataTable)); }
        public void Remove(DataTable table) {
            #region Remove allll FKEYS
            // all the fkeys related to this table should be removed
            List<ForeignKeyRelation> fkeys = new List<ForeignKeyRelation>();
            // Keys and relations are copied into lists because the loops below remove items from
            // the framework collections.
            fkeys.AddRange(Framework.ForeignKeys.ToArray());
            List<DataRelation> relations = new List<DataRelation>();
            relations.AddRange(Framework.DataRelations.ToArray());
            foreach (ForeignKeyRelation fkey in fkeys)
            {
                if (fkey.ContainsTable(table))
                    Framework.ForeignKeys.Remove(fkey);
            }

            foreach (DataRelation rel in relations)
            {
                if (rel.ContainsTable(table))
                    Framework.DataRelations.Remove(rel);
            }
            #endregion 

            this.List.Remove(table); 
            // Clearing Parent lets the table be added to another collection later.
            table.Parent = null; 
        }
        public void RemoveRange(DataTable[] tables)
        {
            foreach (DataTable table in tables)
            {
                this.Remove(table);
            }
        }
        public bool Contains(DataTable table) { return this.List.Contains(table); }
        public bool Contains(Type datatabletype)
        {
            foreach (DataTable table in this.List)
            {
                if (table.GetType().Equals(datatabletype)) { return true; }
            }
            return false;
        }
        /// <summary>
        /// Each table is removed through its Parent, which is this collection, so its keys and
        /// relations are dropped before the list is cleared.
        /// </summary>
        public void Clear() {
            List<DataTable> arr = new List<DataTable>();
            arr.AddRange(ToArray());
            foreach(DataTable t in arr)
            {
                t.Parent.Remove(t);
            }
            this.List.Clear(); 
        }
    }
}
