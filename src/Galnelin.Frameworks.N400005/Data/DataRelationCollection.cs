/*
 * Supplies an ArrayList-backed collection base and the relation collection built on it.
 * InternalDataCollectionBase implements ICollection by forwarding to its private list, and
 * subclasses change contents only through the protected List property. DataRelationCollection.Add
 * checks a relation before storing it: it must not already be present, both tables need a non-null
 * Parent, and both named properties must exist on the tables' member types. Name lookups use
 * string.Compare, which is culture-sensitive and case-sensitive.
 */
using System;
using System.Collections;
using System.Reflection;

namespace Galnelin.Frameworks.N400005.Data
{
    #region Base Class

    public abstract class InternalDataCollectionBase: ICollection
    {
        private ArrayList list;

        protected InternalDataCollectionBase()
        {
            list = new ArrayList();
        }

        /// <summary>
        /// Virtual, but Count, IndexOf, CopyTo and GetEnumerator read the private field directly,
        /// so overriding List does not change what they report.
        /// </summary>
        protected virtual ArrayList List
        {
            get { return this.list; }
        }

        public int IndexOf(Object item)
        {
            return list.IndexOf(item);
        }

        #region ICollection Members

        public int Count
        {
            get { return list.Count; }
        }

        public object SyncRoot
        {
            get { return list.SyncRoot; }
        }

        public bool IsSynchronized
        {
            get { return list.IsSynchronized; }
        }

        public void CopyTo(Array array, int index)
        {
            list.CopyTo(array, index);
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }

        #endregion
    }

    #endregion

    public sealed class DataRelationCollection : InternalDataCollectionBase
    {
        #region Constructor

        internal DataRelationCollection()
        {}

        #endregion

        #region Indexer

        public DataRelation this[int index]
        {
            get { return (DataRelation)List[index]; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The checks run in order and the first failure throws, leaving the collection unchanged.
        /// Contains relies on Equals, which DataRelative does not override, so duplicate means the
        /// same instance; two distinct relations with the same name are both accepted.
        /// </summary>
        public void Add(DataRelation relation)
        {
            if (List.Contains(relation))
            {
                throw new InvalidOperationException(string.Format("Data relation collection already contains relation {0}", relation.ToString()));
            }

            // Both tables must have a non-null Parent; the message calls this being in a DataSet.
            if ((relation.ParentTable.Parent == null) || (relation.ChildTable.Parent == null))
            {
                throw new InvalidOperationException("DataTables in the DataRelation must be in a DataSet");
            }
            
            // Static and NonPublic are included so that private or static properties count as
            // keys, matching the flags DataRelation uses when it reads the values.
            BindingFlags bindings = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic ;
            Type t = relation .ParentTable.GetMemberType();
            PropertyInfo info = t.GetProperty(relation.ParentField, bindings);
            if (info == null)
            {
                throw new InvalidOperationException(string.Format("Property {0} not found in table {1}", relation.ParentField, relation.ParentTable.Name));
            }

            t = relation.ChildTable.GetMemberType();
            info = t.GetProperty(relation.ChildField, bindings);

            if (info == null)
            {
                throw new InvalidOperationException(string.Format("Property {0} not found in table {1}", relation.ChildField, relation.ChildTable.Name));
            }

            List.Add(relation);
        }

        /// <summary>
        /// Adds one relation at a time, so if a later relation fails, the ones before it stay in
        /// the collection.
        /// </summary>
        public void AddRange(DataRelation[] relations)
        {
            foreach (DataRelation rel in relations)
            {
                Add(rel);
            }
        }

        public void Remove(DataRelation relation)
        {
            List.Remove(relation);
        }

        public Boolean Contains(DataRelation relation)
        {
            return List.Contains(relation);
        }

        /// <summary>
        /// Returns true at the first match; because the comparison is case-sensitive, "Orders" and
        /// "orders" are different names.
        /// </summary>
        public Boolean Contains(string name)
        {
            foreach (DataRelation rel in List)
            {
                if (string.Compare(rel.Name, name) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first relation whose name matches, or null when none does.
        /// </summary>
        public DataRelation FindByName(string name)
        {
            foreach (DataRelation rel in List)
            {
                if (string.Compare(rel.Name, name) == 0)
                {
                    return rel;
                }
            }
            return null;
        }

        /// <summary>
        /// Copies into a new typed array, so changing the array does not affect the collection.
        /// </summary>
        public DataRelation[] ToArray()
        {
            return (DataRelation[]) List.ToArray(typeof(DataRelation));
        }
        #endregion
    }
}
