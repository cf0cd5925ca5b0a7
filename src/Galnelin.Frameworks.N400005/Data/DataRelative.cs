/*
 * Abstract base that holds a relation's name, its parent and child tables, and the property names
 * compared between them. Subclasses read the protected fields directly. The table setters reject
 * null, but the constructor assigns its arguments without checks.
 */
using System;

namespace Galnelin.Frameworks.N400005.Data
{
    public abstract class DataRelative
    {
        private string name;
        protected DataTable parent;
        protected DataTable child;
        protected string parentfield;
        protected string childfield;

        protected DataRelative(string name, DataTable parent, string parentfield, DataTable child, string childfield)
        {
            this.name = name;
            this.parent = parent;
            this.child = child;
            this.parentfield = parentfield;
            this.childfield = childfield;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public DataTable ParentTable
        {
            get { return parent; }
            set 
            {
                if (value == null)
                {
                    throw new InvalidOperationException("DataTable cannot be null");
                }
                parent = value; 
            }
        }

        public DataTable ChildTable
        {
            get { return child; }
            set 
            {
                if (value == null)
                {
                    throw new InvalidOperationException("DataTable cannot be null");
                }
                child = value; 
            }
        }

        public string ParentField
        {
            get { return parentfield; }
            set { parentfield = value; }
        }

        public string ChildField
        {
            get { return childfield; }
            set { childfield = value; }
        }

        /// <summary>
        /// Compares by reference and is true when the table is on either side; a relation from a
        /// table to itself matches once.
        /// </summary>
        internal bool ContainsTable(DataTable table)
        {
            if (parent == table || child == table)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns Name as stored, which may be null; DataRelationCollection puts it into its
        /// duplicate-relation message.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
