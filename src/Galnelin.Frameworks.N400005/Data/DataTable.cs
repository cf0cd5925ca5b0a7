/*
 * Abstract base for typed tables. A subclass names its row type through GetMemberType and sets the
 * protected Allow flags that decide whether DataSet.Save considers the table. Rows live in a
 * DataRowCollection whose events are relayed as the table's own. A provider reaches the table only
 * through the nested IDataTableObject, which brackets bulk work with BeginDataOperation and
 * EndDataOperation, builds rows from provider values, and returns changed rows by operation type.
 */
using System;
using Galnelin.Interfaces.N200002;
using System.Reflection;

namespace Galnelin.Frameworks.N400005.Data
{
    [Serializable]
    public abstract class DataTable
    {
        /// <summary>
        /// All three flags default to false, so a subclass that sets none of them is skipped by
        /// SaveTables even when it has changes.
        /// </summary>
        private bool additions = false;
        private bool edits = false;
        private bool deletions = false;
        private DataTableCollection parent;
        private DataRowCollection rows;
        private string name = string.Empty;
        /// <summary>
        /// Left at the enum default until set. Visitor tables are removed from their set after a
        /// load.
        /// </summary>
        private ResidencyType resident;

        #region Event Declarations
        /// <summary>
        /// field: NonSerialized keeps subscribed handlers out of the serialized form of the table.
        /// </summary>
        [field: NonSerialized]
        public event System.ComponentModel.CancelEventHandler RowCollectionClearing;
        [field: NonSerialized]
        public event System.EventHandler RowCollectionCleared;
        [field: NonSerialized]
        public event DataRowEventHandler RowAdding;
        [field: NonSerialized]
        public event DataRowEventHandler RowAdded;
        [field: NonSerialized]
        public event DataRowChangingEventHandler RowChanging;
        [field: NonSerialized]
        public event DataRowChangedEventHandler RowChanged;
        [field: NonSerialized]
        public event DataRowEventHandler RowDeleting;
        [field: NonSerialized]
        public event DataRowEventHandler RowDeleted;
        #endregion Events

        protected DataTable()
        {
            rows = new DataRowCollection(this);

            // The row collection's events raise the handlers these events hold when they fire, so
            // handlers a subclass or caller adds later are reached too.
            this.rows.RowCollectionClearing += delegate(object sender, System.ComponentModel.CancelEventArgs e) { if (this.RowCollectionClearing != null) { this.RowCollectionClearing(sender, e); } };
            this.rows.RowCollectionCleared += delegate(object sender, EventArgs e) { if (this.RowCollectionCleared != null) { this.RowCollectionCleared(sender, e); } };
            this.rows.RowAdding += delegate(object sender, DataRowEventArgs e) { if (this.RowAdding != null) { this.RowAdding(sender, e); } };
            this.rows.RowAdded += delegate(object sender, DataRowEventArgs e) { if (this.RowAdded != null) { this.RowAdded(sender, e); } };
            this.rows.RowChanging += delegate(object sender, DataRowChangingEventArgs e) { if (this.RowChanging != null) { this.RowChanging(sender, e); } };
            this.rows.RowChanged += delegate(object sender, DataRowChangedEventArgs e) { if (this.RowChanged != null) { this.RowChanged(sender, e); } };
            this.rows.RowDeleting += delegate(object sender, DataRowEventArgs e) { if (this.RowDeleting != null) { this.RowDeleting(sender, e); } };
            this.rows.RowDeleted += delegate(object sender, DataRowEventArgs e) { if (this.RowDeleted != null) { this.RowDeleted(sender, e); } };
        }

        #region Properties

        public bool AllowAdditions
        {
            get { return Additions_Allowed; }
        }
        public bool AllowEdits
        {
            get { return Edits_Allowed; }
        }
        public bool AllowDeletions
        {
            get { return Deletions_Allowed; }
        }

        protected bool Additions_Allowed
        {
            get { return this.additions; }
            set { this.additions = value; }
        }
        protected bool Edits_Allowed
        {
            get { return this.edits; }
            set { this.edits = value; }
        }
        protected bool Deletions_Allowed
        {
            get { return this.deletions; }
            set { this.deletions = value; }
        }
        internal DataTableCollection Parent
        {
            get { return parent; }
            set { parent = value; }
        }
        public DataRowCollection Rows
        {
            get { return rows; }
        }
        public string Name
        {
            get { return name; }
            set { this.name = value; }
        }
        public bool HasChanges
        {
            get { return this.Rows.HasChanges; }
        }
        /// <summary>
        /// Reads through Parent, so the table must be in a collection before this is used.
        /// </summary>
        public DataSet DataSet
        {
            get { return this.parent.DataSet; }
        }
        /// <summary>
        /// Goes through DataTableCollection.Add, which throws if the table already belongs to any
        /// collection.
        /// </summary>
        public void AddToDataSet(DataSet ds)
        {
            ds.Tables.Add(this);
        }
        protected internal ResidencyType Residency
        {
            get { return resident; }
            set { resident = value; }
        }

        #endregion

        /// <summary>
        /// Hook for subclasses. The default returns null, which makes CreateRow fall back to
        /// InitializeAttributedConstructor.
        /// </summary>
        protected virtual DataRow CreateMember(object[] args) { return null; }
        /// <summary>
        /// Scans every instance constructor of the row type, public or not, for one marked
        /// ConstructorAttribute with Index 0, and invokes it with args. Returns null when no
        /// constructor matches. Any exception raised while checking or invoking, including a
        /// mismatch between args and the parameters, is rethrown as a plain Exception that names
        /// the table.
        /// </summary>
        protected DataRow InitializeAttributedConstructor(object[] args)
        {
            ConstructorInfo[] ci;
            try
            {
                ci = this.GetMemberType().GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic); 
            }
            catch (MissingMethodException) { throw new InvalidOperationException(String.Format("Constructor not found for {0} with attribute ConstructorAttribute", this.GetMemberType().Name)); }
            try
            {
                foreach (ConstructorInfo c in ci)
                {
                    if (c.IsDefined(typeof(Attributes.ConstructorAttribute), false))
                    {
                         Attributes.ConstructorAttribute casc =
                             (Attributes.ConstructorAttribute)System.Attribute.GetCustomAttribute(c,
                              typeof(Attributes.ConstructorAttribute), false);
                        
                         // Only a constructor with Index 0 is used; marked constructors with any
                         // other index are passed over.
                         if (casc.Index == 0)
                         {
                             return (DataRow)c.Invoke(args);
                         }
                    }
                }
            }
            catch (Exception) { throw new Exception(String.Format("Invalid constructor arguments, {0}", this.Name)); }
            return null;
        }
        /// <summary>
        /// Each read calls Rows.NewID.
        /// </summary>
        protected int NewRowID
        {
            get { return Rows.NewID(); }
        }

        /// <summary>
        /// Marks the row Detached only; the row is not added to Rows here.
        /// </summary>
        protected void NewRow(DataRow row)
        {
            row.RowState = DataRowState.Detached;
        }
        public void Add(DataRow row)
        {
            this.rows.Add(row);
        }

        #region State Methods
        public void SaveState()
        {
            this.Rows.SaveState();
        }
        public void UndoState()
        {
            this.Rows.UndoState();
        }
        public void AcceptChanges()
        {
            this.Rows.AcceptChanges();
        }
        public void RejectChanges()
        {
            this.Rows.RejectChanges();
        }
        /// <summary>
        /// Returns the rows in the given state, as selected by the row collection.
        /// </summary>
        public DataRow[] GetChanges(DataRowState state)
        {
            return this.Rows.GetChanges(state);
        }
        #endregion

        #region Event Declarations
        /// <summary>
        /// These protected events let a subclass observe the provider's calls made through
        /// IDataTableObject.
        /// </summary>
        [field: NonSerialized]
        protected event System.EventHandler BeginDataOperationEvent;
        [field: NonSerialized]
        protected event System.EventHandler EndDataOperationEvent;
        [field: NonSerialized]
        protected event CreateRowEventHandler CreateRowEvent;
        [field: NonSerialized]
        protected event System.EventHandler GetChangesEvent;
        [field: NonSerialized]
        protected event System.EventHandler GetCriteriaEvent;

        protected void OnBeginDataOperationEvent(EventArgs e)
        {
            if (BeginDataOperationEvent != null) 
            {
                BeginDataOperationEvent(this, e); 
            }
        }
        protected void OnEndDataOperationEvent(EventArgs e)
        {
            if (EndDataOperationEvent != null) 
            { 
                EndDataOperationEvent(this, e); 
            }
        }
        protected void OnCreateRowEvent(CreateRowEventArgs e)
        {
            if (CreateRowEvent != null) 
            { 
                CreateRowEvent(this, e); 
            }
        }
        protected void OnGetChangesEvent(EventArgs e)
        {
            if (GetChangesEvent != null) 
            { 
                GetChangesEvent(this, e); 
            }
        }
        protected void OnGetCriteriaEvent(EventArgs e)
        {
            if (GetCriteriaEvent != null) 
            { 
                GetCriteriaEvent(this, e); 
            }
        }
        #endregion

        /// <summary>
        /// The type of the rows held by this table
        /// </summary>
        protected internal abstract Type GetMemberType();

        /// <summary>
        /// Returns a new wrapper on every call, each pointing at this table.
        /// </summary>
        internal IDataTableObject InnerIDataTable()
        {
            return new IDataTableObject(this);
        }

        internal class IDataTableObject : IDataTable
        {
            DataTable parent;
            internal IDataTableObject(DataTable dt) { parent = dt; }

            #region IDataTable Members

            /// <summary>
            /// The event is raised before Initializing is set, so Begin handlers still see it
            /// false, while End handlers still see it true.
            /// </summary>
            void IDataTable.BeginDataOperation()
            {
                this.parent.OnBeginDataOperationEvent(EventArgs.Empty);
                this.parent.Rows.Initializing = true;
            }
            void IDataTable.EndDataOperation()
            {
                this.parent.OnEndDataOperationEvent(EventArgs.Empty);
                this.parent.Rows.Initializing = false;
            }
            void IDataTable.UpdatePrimary(object oldvalue, object newvalue)
            {
                // Passes this table, null, and the old and new key values to
                // Framework.UpdateRelated.
                Framework.UpdateRelated(this.parent, null, oldvalue, newvalue);
            }
            /// <summary>
            /// A CreateRowEvent handler can cancel the row. Otherwise the subclass's CreateMember
            /// builds it or, if that returns null, the attributed constructor does, and the row is
            /// then added to Rows.
            /// </summary>
            void IDataTable.CreateRow(object[] args)
            {
                CreateRowEventArgs e = new CreateRowEventArgs(args);
                this.parent.OnCreateRowEvent(e);
                if (e.Cancel)
                {
                    return;
                }
                else
                {
                    DataRow row = this.parent.CreateMember(args);
                    if (row == null)
                    {
                        row = this.parent.InitializeAttributedConstructor(args);
                    }
                    else if (!(row is DataRow)) { throw new InvalidOperationException("Incompatible DataRow type returned"); }

                    this.parent.Rows.Add(row);
                    // Rows created by the provider are accepted, so they do not count as pending
                    // changes and their loaded values are the baseline RejectChanges restores.
                    row.AcceptChanges();
                }
            }
            /// <summary>
            /// Maps the provider's OperationType code to a row state: Insert gives Added, Update
            /// gives Modified, Delete gives Deleted, and any other level gives Original. For
            /// example, level (int)OperationType.Update returns the Modified rows.
            /// </summary>
            object[] IDataTable.GetChanges(int level)
            {
                this.parent.OnGetChangesEvent(EventArgs.Empty);
                DataRowState temp = DataRowState.Original;
                switch (level)
                {
                    case (int)OperationType.Insert: temp = DataRowState.Added; break;
                    case (int)OperationType.Update: temp = DataRowState.Modified; break;
                    case (int)OperationType.Delete: temp = DataRowState.Deleted; break;
                }
                return this.parent.GetChanges(temp);
            }

            #endregion

            #region IDataTable Members
            Type IDataTable.GetMemberType()
            {
                return this.parent.GetMemberType();
            }
            /// <summary>
            /// Hands the provider the table itself rather than the wrapper.
            /// </summary>
            object IDataTable.BaseObject()
            {
                return this.parent;
            }
            #endregion
        }
    }
}
