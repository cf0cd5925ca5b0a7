/*
 * Holds foreign key relations and checks each one as it is added. The key must be new to the
 * collection, both of its tables must already belong to a DataSet, and the named parent and child
 * fields must exist as properties on the row types of their tables. Lookups by name are
 * case-sensitive and return the first match.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Galnelin.Frameworks.N400005.Data
{
    public sealed class ForeignKeyCollection : InternalDataCollectionBase
    {
        internal ForeignKeyCollection() { }

        public ForeignKeyRelation this[int index]
        {
            get { return (ForeignKeyRelation)this.List[index]; }
        }
        public void Add(ForeignKeyRelation key) 
        {
            // Duplicate detection uses the key's Equals, through the list's Contains.
            if (this.List.Contains(key))
            {
                throw new InvalidOperationException(String.Format("Foreign key collection allready contains key {0}", key.ToString()));
            }
            if (key.ParentTable.Parent == null || key.ChildTable.Parent == null)
            {
                throw new InvalidOperationException("DataTables in the ForeignKeyRelation must be in a DataSet");
            }

            // Static and non-public properties also count, so any property with that name on the
            // row type passes the check.
            BindingFlags bindingattr = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            
            Type type = key.ParentTable.GetMemberType();
            PropertyInfo pi = type.GetProperty(key.ParentField, bindingattr);
            if (null == pi) { throw new InvalidOperationException(String.Format("Property {0} not found in table {1}", key.ParentField, key.ParentTable.Name)); }
            type = key.ChildTable.GetMemberType();
            pi = type.GetProperty(key.ChildField, bindingattr);
            if (null == pi) { throw new InvalidOperationException(String.Format("Property {0} not found in table {1}", key.ChildField, key.ChildTable.Name)); }


            this.List.Add(key); 
        }
        /// <summary>
        /// Stops at the first key that fails a check; the keys before it stay added.
        /// </summary>
        public void AddRange(ForeignKeyRelation[] keys)
        {
            foreach (ForeignKeyRelation key in keys)
            {
                this.Add(key);
            }
        }
        public void Remove(ForeignKeyRelation key) { this.List.Remove(key); }
        public bool Contains(ForeignKeyRelation key) { return this.List.Contains(key); }
        public bool Contains(string name)
        {
            foreach (ForeignKeyRelation fkr in this.List)
            {
                // String.Compare here is culture-sensitive and case-sensitive.
                if (String.Compare(fkr.Name, name) == 0) { return true; }
            }
            return false;
        }
        public ForeignKeyRelation FindByName(string name)
        {
            foreach (ForeignKeyRelation fkr in this.List)
            {
                if (String.Compare(fkr.Name, name) == 0) { return fkr; }
            }
            return null;
        }
        public ForeignKeyRelation[] ToArray() { return (ForeignKeyRelation[])this.List.ToArray(typeof(ForeignKeyRelation)); }
    }
}
