/*
 * Groups data tables under one name and loads or saves them through a provider built from the
 * configured Provider. The Save and Load overloads check that each given table belongs to this
 * set, then pass an array to SaveTables or LoadTables. Those methods raise a cancellable event,
 * create an IData provider through ProviderLoader, initialize it with the configured key and
 * driver, and hand it an IDataSet wrapper over the chosen tables. Before a save, tables without
 * pending changes are dropped and the rest are ordered so parents come before children, following
 * the framework's foreign keys. After a load, Visitor tables are removed, and a Visitor dataset
 * removes itself from the framework.
 */
using System;
using System.Collections.Generic;
using Galnelin.Interfaces.N200002;

namespace Galnelin.Frameworks.N400005.Data
{
    public class DataSet
    {
        #region Event Declarations
        /// <summary>
        /// Raised by LoadTables before any provider work. A handler that sets Cancel skips the
        /// load, but DataSetLoaded is still raised.
        /// </summary>
        public event System.ComponentModel.CancelEventHandler DataSetLoading;
        protected virtual void OnDataSetLoading(System.ComponentModel.CancelEventArgs e) 
        { 
            if (DataSetLoading != null) 
            { 
                DataSetLoading(this, e); 
            } 
        }

        /// <summary>
        /// Raised by SaveTables before anything is filtered or written. A handler that sets Cancel
        /// skips the save, but DataSetSaved is still raised afterwards.
        /// </summary>
        public event System.ComponentModel.CancelEventHandler DataSetSaving;
        protected virtual void OnDataSetSaving(System.ComponentModel.CancelEventArgs e) 
        { 
            if (DataSetSaving != null) 
            { 
                DataSetSaving(this, e); 
            } 
        }
        /// <summary>
        /// Raised at the end of every LoadTables call that does not throw, including cancelled or
        /// empty ones, and before a Visitor dataset removes itself.
        /// </summary>
        public event System.EventHandler DataSetLoaded;
        protected virtual void OnDataSetLoaded(System.EventArgs e) 
        { 
            if (DataSetLoaded != null) 
            { 
                DataSetLoaded(this, e); 
            } 
        }

        /// <summary>
        /// Raised at the end of every SaveTables call that does not throw, whether or not any table
        /// was written.
        /// </summary>
        public event System.EventHandler DataSetSaved;
        protected virtual void OnDataSetSaved(System.EventArgs e) 
        { 
            if (DataSetSaved != null) 
            { 
                DataSetSaved(this, e); 
            } 
        }
        #endregion Events

        /// <summary>
        /// Starts empty rather than null, so FindByName comparisons on an unnamed set have a string
        /// to work with.
        /// </summary>
        private string name = string.Empty;
        private DataTableCollection tables;
        private Configuration.Provider provider;
        /// <summary>
        /// Only the internal constructor sets this; a set made with the public constructor keeps
        /// the enum's default value.
        /// </summary>
        private ResidencyType resident; 

        /// <summary>
        /// Leaves provider unset. Provider must be assigned before a Save or Load reaches the
        /// provider step, because SaveTables and LoadTables read provider.ApplicationKey and
        /// provider.DataDriver.
        /// </summary>
        public DataSet()
        {
            // The collection holds a back reference to this set, so a table can reach its DataSet
            // through Parent.DataSet.
            tables = new DataTableCollection(this);
        }

        internal DataSet(string name, ResidencyType residency)
        {
            tables = new DataTableCollection(this);
            this.name = name;
            this.resident = residency;
        }

        #region Properties

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        public DataTableCollection Tables
        {
            get { return this.tables; }
        }
        /// <summary>
        /// True as soon as any table reports changes; false for a set with no tables.
        /// </summary>
        public bool HasChanges
        {
            get { return this.Tables.HasChanges; }
        }

        internal Configuration.Provider Provider
        {
            get { return this.provider; }
            set { this.provider = value; }
        }

        #endregion

        #region State
        
        /// <summary>
        /// Accepts changes on every table. SaveTables, by contrast, accepts only the tables it
        /// actually wrote.
        /// </summary>
        public void AcceptChanges()
        {
            this.Tables.AcceptChanges();
        }
        public void RejectChanges()
        {
            this.Tables.RejectChanges();
        }
        
        /// <summary>
        /// Reorders the array in place so that each parent table sits before its children. Example:
        /// [Child, Parent] with a key from Parent to Child. At x=1 (Parent) and y=0 (Child),
        /// IsAParentOf is true, firsttable=1 is greater than secondtable=0, and the swap gives
        /// [Parent, Child].
        /// </summary>
        private void SortTables(DataTable[] tablelist)
        {
            //no need to sort empty or 1 element lists
            if (tablelist.Length < 2) { return; }
            //move all parent args prior to the child tables
            // A swap can put an earlier pair out of order again, so the pass is repeated once per
            // table, as often as the longest parent chain needs; a cycle of keys cannot hang it.
            for (int pass = 0; pass < tablelist.Length; pass++)
            {
                for (int x = 0; x < tablelist.Length; x++)
                {
                    // Each pair is checked against the current positions.
                    for (int y = 0; y < tablelist.Length; y++)
                    {
                        if (this.IsAParentOf(tablelist[x], tablelist[y]))
                        {
                            // Positions are looked up afresh because earlier swaps in this pass
                            // may already have moved either table.
                            int firsttable = Array.IndexOf<DataTable>(tablelist, tablelist[x]);
                            int secondtable = Array.IndexOf<DataTable>(tablelist, tablelist[y]);
                            if (firsttable > secondtable) { this.SwitchTables(tablelist, tablelist[y], tablelist[x]); }
                        }
                    }
                }
            }            
        }
        /// <summary>
        /// Only direct links count: grandparents are not followed. The check runs against the
        /// framework-wide key list, not keys scoped to this set.
        /// </summary>
        private bool IsAParentOf(DataTable parent, DataTable child)
        {
            foreach (Data.ForeignKeyRelation fkey in Framework.ForeignKeys)
            {
                if (fkey.ParentTable.Equals(parent) && fkey.ChildTable.Equals(child))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Swaps the slots of the two tables. Both must be present in the array.
        /// </summary>
        private void SwitchTables(DataTable[] tablelist, DataTable table1, DataTable table2)
        {
            int first = Array.IndexOf<DataTable>(tablelist, table1);
            int second = Array.IndexOf<DataTable>(tablelist, table2);
            tablelist[first] = table2; tablelist[second] = table1;
        }
        
        #endregion

        #region IO
        
        public void Save()
        {
            SaveTables(this.Tables.ToArray());
        }
        public void Save(DataTable table)
        {
            this.Save(new DataTable[] { table });
        }
        /// <summary>
        /// Every table is validated before any is saved, so a single foreign table aborts the whole
        /// call with nothing written and no events raised.
        /// </summary>
        public void Save(DataTable[] tables)
        {
            List<DataTable> temp = new List<DataTable>();
            foreach (DataTable table in tables)
            {
                // A null Parent means the table is in no collection. The set is compared by
                // reference.
                if (table.Parent == null || table.Parent.DataSet != this) { throw new InvalidOperationException("DataTable is not a member of this DataSet"); }
                temp.Add(table);
            }
            this.SaveTables(temp.ToArray());
        }
        private void SaveTables(DataTable[] tablelist)
        {
            System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
            this.OnDataSetSaving(e);
            // An empty list skips provider creation entirely, but the Saved event below still
            // fires.
            if (!e.Cancel && tablelist.Length > 0)
            {
                List<DataTable> saveablelist = new List<DataTable>();
                foreach (DataTable table in tablelist)
                {
                    // A table is kept once if it has changes and allows at least one of additions,
                    // edits or deletions. The Contains checks stop a table that allows several, or
                    // that appears twice in the input, from being listed twice.
                    if (table.AllowAdditions && table.HasChanges && !saveablelist.Contains(table)) { saveablelist.Add(table); }
                    if (table.AllowEdits && table.HasChanges && !saveablelist.Contains(table)) { saveablelist.Add(table); }
                    if (table.AllowDeletions && table.HasChanges && !saveablelist.Contains(table)) { saveablelist.Add(table); }

                }
                DataTable[] saveable = saveablelist.ToArray();

                // Parents go first so the provider receives parent tables ahead of the children
                // that point at them.
                SortTables(saveable);

                // A new provider is created and initialized on every save.
                Configuration.ProviderLoader loader = new Configuration.ProviderLoader();
                IData provider = loader.CreateProvider(this.provider);

                provider.Initialize(this.provider.ApplicationKey, this.provider.DataDriver);
                try
                {
                    // The provider reads the tables through the IDataSet wrapper. If it throws,
                    // AcceptChanges is skipped, the pending changes stay, and DataSetSaved is not
                    // raised.
                    provider.Save(this.InnerIDataSet(saveable));
                    // Accepts changes only on the tables saved; the other tables keep theirs.
                    foreach (DataTable table in saveable) { table.AcceptChanges(); }
                }
                catch (Exception x) { throw x; } //bubble exceptions up to the framework level

            }
            this.OnDataSetSaved(EventArgs.Empty);
        }
        public void Load()
        {
            this.LoadTables(this.Tables.ToArray());
        }
        /// <summary>
        /// Same all-or-nothing membership check as Save: a foreign table throws before any provider
        /// work.
        /// </summary>
        public void Load(DataTable[] tables)
        {
            List<DataTable> temp = new List<DataTable>();
            foreach (DataTable table in tables)
            {
                if (table.Parent == null || table.Parent.DataSet != this) { throw new InvalidOperationException("DataTable is not a member of this DataSet"); }
                temp.Add(table);
            }
            this.LoadTables(temp.ToArray());
        }
        public void Load(DataTable table)
        {
            this.Load(new DataTable[] { table });
        }
        /// <summary>
        /// Unlike a save, a load passes every given table, with no filtering by changes or flags
        /// and no parent-first ordering.
        /// </summary>
        private void LoadTables(DataTable[] tablelist)
        {
            System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
            this.OnDataSetLoading(e);

            if (!e.Cancel && tablelist.Length > 0)
            {
                Configuration.ProviderLoader loader = new Configuration.ProviderLoader();
                IData provider = loader.CreateProvider(this.provider);

                provider.Initialize(this.provider.ApplicationKey, this.provider.DataDriver);

                try
                {
                    // During this call the provider works on each table through its IDataTable
                    // wrapper, for example CreateRow for each loaded row.
                    provider.Load(this.InnerIDataSet(tablelist));
                    // remove visitor tables from the dataset.
                    // we can't remove the table from provider since it needs reference for relations
                    // just remove it expecting garbage collector will do the cleanup.

                    List<DataTable> delTableList = new List<DataTable>();
                    foreach (DataTable table in tablelist)
                    {
                        // Visitor tables serve only this load, so they are collected for removal
                        // once the provider is done.
                        if (table.Residency == ResidencyType.Visitor)
                        {
                            delTableList.Add(table);
                        }
                    }
                    if (delTableList.Count > 0)
                    {
                        // Removing a table also removes the framework foreign keys and relations
                        // it is in, as done in DataTableCollection.Remove.
                        this.tables.RemoveRange(delTableList.ToArray());
                    }
                }
                catch (Exception x) { throw x; } //bubble exceptions up to the framework level
            }
            // Skipped if the provider threw, and in that case a Visitor dataset also stays
            // registered.
            this.OnDataSetLoaded(EventArgs.Empty);
            // this dataset is alive only till the table load.
            // So remove it now
            if (resident == ResidencyType.Visitor)
            {
                Framework.Remove(this);
            }
        }

        /// <summary>
        /// Each call wraps the given array in a new object, so the provider sees exactly the tables
        /// chosen for this operation.
        /// </summary>
        private IDataSet InnerIDataSet(DataTable[] tables)
        {
            return new IDataSetObject(this, tables);
        }
        /// <summary>
        /// Exposes only the passed tables, not the whole collection. The provider is read from the
        /// parent set on each access.
        /// </summary>
        private class IDataSetObject : IDataSet
        {
            DataSet parent;
            DataTable[] tablelist;

            internal IDataSetObject(DataSet parent, DataTable[] tables)
            { this.parent = parent; tablelist = tables; }

            #region IDataSet Members

            /// <summary>
            /// Builds new table wrappers on every call, in the order of tablelist, which is the
            /// parent-first order when saving.
            /// </summary>
            IDataTable[] IDataSet.Collection()
            {
                List<DataTable.IDataTableObject> tablecollection = new List<DataTable.IDataTableObject>();
                foreach (DataTable table in tablelist)
                {
                    tablecollection.Add(table.InnerIDataTable());
                }
                return tablecollection.ToArray();
            }
            IProvider IDataSet.Provider
            {
                get { return parent.Provider.IProvider; }
            }
            Type IDataSet.GetBaseType()
            {
                // Returns the runtime type of the set, so a subclass reports its own type.
                return this.parent.GetType();
            }

            #endregion
        }
        #endregion
    }
}
