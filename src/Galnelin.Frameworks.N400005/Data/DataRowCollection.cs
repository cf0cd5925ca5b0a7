/*
 * Holds a table's rows and runs their lifecycle: add, change, delete, clear, accept and reject,
 * plus bulk save and undo of row edits. Each mutation runs a before step that checks table
 * permissions and raises an event whose handlers may cancel, then an after step that updates
 * RowState, the list and Parent and raises the matching done event. While Initializing is true,
 * events are skipped and adds keep the row's state. A change that alters a value and a delete both
 * call Framework to update or delete related rows. The handler fields are NonSerialized, so they
 * are empty after deserialization.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Collections.Generic;

namespace Galnelin.Frameworks.N400005.Data
{
    [Serializable]
    public sealed class DataRowCollection : InternalDataCollectionBase
    {
        #region Members
        /// <summary>
        /// True while rows are being bulk-loaded; see Initializing.
        /// </summary>
        private bool init;
        [NonSerialized] private CancelEventHandler rowCollectionClearing;
        [NonSerialized] private EventHandler rowCollectionCleared; 
        [NonSerialized] private DataRowEventHandler rowAdding;
        [NonSerialized] private DataRowEventHandler rowAdded;
        [NonSerialized] private DataRowChangingEventHandler rowChanging;
        [NonSerialized] private DataRowChangedEventHandler rowChanged;
        [NonSerialized] private DataRowEventHandler rowDeleting;
        [NonSerialized] private DataRowEventHandler rowDeleted;
        private DataTable table;
        #endregion

        #region Internal Functions

        internal bool Initializing
        {
            get { return init; }
            set { init = value; }
        }
        #endregion

        #region Event Handlers Internal

        /// <summary>
        /// Synchronized accessors lock this collection while combining or removing delegates; the
        /// same holds for every event below.
        /// </summary>
        internal event CancelEventHandler RowCollectionClearing
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.rowCollectionClearing += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.rowCollectionClearing -= value; }
        }

        internal event EventHandler RowCollectionCleared
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.rowCollectionCleared += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.rowCollectionCleared -= value; }
        }

        internal event DataRowEventHandler RowAdding
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.rowAdding += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.rowAdding -= value; }
        }
        internal event DataRowEventHandler RowAdded
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.rowAdded += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.rowAdded -= value; }
        }

        internal event DataRowChangingEventHandler RowChanging
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.rowChanging += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.rowChanging -= value; }
        }

        internal event DataRowChangedEventHandler RowChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.rowChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.rowChanged -= value; }
        }

        internal event DataRowEventHandler RowDeleting
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.rowDeleting += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.rowDeleting -= value; }
        }

        internal event DataRowEventHandler RowDeleted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.rowDeleted += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.rowDeleted -= value; }
        }
        #endregion

        #region On Functions Internal

        /// <summary>
        /// Skipped during initialization, so Clear then always proceeds.
        /// </summary>
        private void OnRowCollectionClearing(CancelEventArgs e)
        {
            if (init)
            {
                return;
            }

            if (rowCollectionClearing != null)
            {
                rowCollectionClearing(this, e);
            }
        }

        private void OnRowCollectionCleared(EventArgs e)
        {
            if (init)
            {
                return;
            }
            if (rowCollectionCleared != null)
            {
                rowCollectionCleared(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The ownership check runs even while initializing, so a row already in any collection,
        /// this one included, is always rejected. The AllowAdditions check and the RowAdding event
        /// are skipped during initialization. A handler vetoes by setting e.Cancel.
        /// </summary>
        private void OnRowAdding(DataRowEventArgs e)
        {
            if (e.Row.Parent != null)
            {
                throw new System.InvalidOperationException("DataRow already belongs to another DataTable");
            }

            if (init)
            {
                return;
            }

            if (this.Table.AllowAdditions == false)
            {
                throw new System.InvalidOperationException("DataTable does not allow additions");
            }
            if (rowAdding != null)
            {
                rowAdding(this, e);
            }
        }

        private void OnRowAdded(DataRowEventArgs e)
        {

            // During initialization the row keeps its current RowState and no RowAdded event is
            // raised.
            if (init)
            {
                e.Row.Parent = this;
                List.Add(e.Row);
                return;
            }

            if (e.Cancel)
            {
                return;
            }
            e.Cancel = false;

            // A normal add always starts the row as Added, whatever state it had; RejectChanges
            // later removes such rows and AcceptChanges makes them Original.
            e.Row.RowState = DataRowState.Added;
            e.Row.Parent = this;
            List.Add(e.Row);

            if (rowAdded != null)
            {
                rowAdded(this, e);
            }
        }

        internal void OnRowChanging(DataRowChangingEventArgs e)
        {
            // AllowEdits is checked before the initialization shortcut, so a table that forbids
            // edits throws even while loading.
            if (this.Table.AllowEdits == false)
            {
                throw new System.InvalidOperationException("DataTable does not allow edits");
            }
            if (init)
            {
                return;
            }
            if (rowChanging != null)
            {
                rowChanging(this, e);
            }
        }

        internal void OnRowChanged(DataRowChangedEventArgs e, object proposed, object oldvalue)
        {
            if (init)
            {
                return;
            }

            // Only Original moves, to Modified on the first edit after an accept; Added rows stay
            // Added so that a reject still removes them. Deleted has no case, so a change to a
            // deleted row raises no RowChanged.
            switch (e.Row.RowState)
            {
                case DataRowState.Added:
                    if (rowChanged != null)
                    {
                        rowChanged(this, e);
                    }
                    break;
                case DataRowState.Detached:
                    if (rowChanged != null)
                    {
                        rowChanged(this, e);
                    }
                    break;
                case DataRowState.Modified:
                    if (rowChanged != null)
                    {
                        rowChanged(this, e);
                    }
                    break;
                case DataRowState.Original:
                    e.Row.RowState = DataRowState.Modified;
                    if (rowChanged != null)
                    {
                        rowChanged(this, e);
                    }
                    break;
            }

            // Related rows are updated only when the value really changes: old 5 and proposed 5
            // compare as 0 and are skipped. Detached rows never cascade because HasChanges is
            // false for them.
            if (e.Row.HasChanges)
            {
                System.Collections.Comparer comparer = new System.Collections.Comparer(System.Globalization.CultureInfo.CurrentCulture);
                if (comparer.Compare(oldvalue, proposed) != 0)
                {
                    Framework.UpdateRelated(table, e.Row, oldvalue, proposed);
                }
            }
        }

        private void OnRowDeleting(DataRowEventArgs e)
        {
            // As with edits, AllowDeletions is checked even while initializing.
            if (this.Table.AllowDeletions == false)
            {
                throw new System.InvalidOperationException("DataTable does not allow deletes");
            }
            if (init)
            {
                return;
            }
            if (rowDeleting != null)
            {
                rowDeleting(this, e);
            }
        }

        private void OnRowDeleted(DataRowEventArgs e)
        {
            // Nothing happens when initializing or when a RowDeleting handler cancelled.
            if (init | e.Cancel)
            {
                return;
            }
            // Related rows are handled before this row's own state changes.
            Framework.DeleteRelated(table, e.Row);

            // A row added since the last accept is removed outright and no RowDeleted is raised.
            // Other rows stay in the list marked Deleted until AcceptChanges removes them.
            if (e.Row.RowState == DataRowState.Added)
            {
                Remove(e.Row);
                e.Cancel = false;
                return;
            }

            e.Row.RowState = DataRowState.Deleted;
            e.Cancel = false;
            if (rowDeleted != null)
            {
                rowDeleted(this, e);
            }
        }

        #endregion

        #region Constructor Internal

        /// <summary>
        /// The table is fixed for the life of the collection.
        /// </summary>
        internal DataRowCollection(DataTable table)
        {
            this.table = table;
        }
        #endregion

        #region Properties

        /// <summary>
        /// True as soon as any row is in a state other than Original or Detached.
        /// </summary>
        internal bool HasChanges
        {
            get
            {
                foreach (DataRow row in List)
                {
                    if (row.HasChanges)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public DataTable Table
        {
            get { return this.table; }
        }

        public DataRow this[int index]
        {
            get { return (DataRow)List[index]; }
        }
        
        #endregion

        #region Methods

        public int IndexOf(DataRow row)
        {
            return List.IndexOf(row);
        }

        /// <summary>
        /// Clears Parent so the row can be added again; for a row not in the list, ArrayList.Remove
        /// does nothing but Parent is still cleared.
        /// </summary>
        internal void Remove(DataRow row)
        {
            List.Remove(row);
            row.Parent = null;
        }

        /// <summary>
        /// Matches the state exactly, unlike DataRelation's mask test.
        /// </summary>
        internal DataRow[] GetChanges(DataRowState state)
        {

            List<DataRow> rows = new List<DataRow>();
            foreach (DataRow row in List)
            {
                if (row.RowState == state)
                {
                    rows.Add(row);
                }
            }
            return rows.ToArray();
        }

        /// <summary>
        /// Deleted rows are gathered first and removed after the loop, since removing from the
        /// ArrayList during enumeration would make the enumerator throw; they are not passed to
        /// row.AcceptChanges.
        /// </summary>
        internal void AcceptChanges()
        {             
            List<DataRow> remove = new List<DataRow>();
            foreach (DataRow row in List)
            {
                if (row.RowState == DataRowState.Deleted)
                {
                    remove.Add(row);
                }
                else
                {
                    row.AcceptChanges();
                }
            }
            foreach (DataRow row in remove)
            {
                Remove(row);
            }
        }

        /// <summary>
        /// Rows added since the last accept are removed; the others get their baseline back.
        /// </summary>
        internal void RejectChanges()
        {
            // Iterates a copy from ToArray because Remove changes the list. Added rows leave the
            // collection with a null Parent. Other rows get their baseline fields back and the
            // state recorded by the last AcceptChanges, so a row that was Deleted after an accept
            // returns to Original.
            foreach (DataRow row in ToArray())
            {
                if (row.RowState == DataRowState.Added)
                {
                    Remove(row);
                    continue;
                }
                row.RejectChanges();
            }
        }

        /// <summary>
        /// Each row pushes one snapshot, so a collection SaveState paired with one UndoState
        /// restores every row present at both calls; a row added in between has an empty stack and
        /// is left as is.
        /// </summary>
        internal void SaveState()
        {
            foreach (DataRow row in List)
            {
                row.SaveState();
            }
        }

        internal void UndoState()
        {
            foreach (DataRow row in List)
            {
                row.UndoState();
            }
        }

        /// <summary>
        /// Finds a negative ID that no row uses. It starts at -1 and steps down while some row's ID
        /// has the same hash code; an int's hash is its value. With IDs 1, -1 and -2, the first
        /// pass hits -1, the second hits -2 and the third finds -3 free. Each pass rescans all
        /// rows.
        /// </summary>
        internal int NewID()
        {
            int i = -1;
            bool found;
            do
            {
                found = false;
                foreach (DataRow row in List)
                {
                    object id = row.GetID();
                    if (id.GetHashCode() == i.GetHashCode())
                    {
                        i--;
                        found = true;
                        break;
                    }
                }

            } while (found == true);
            return i;
        }

        public void Add(DataRow row)
        {
            // The row's runtime type must equal the member type exactly, so a subclass of it is
            // rejected.
            Type type = Table.GetMemberType();
            if (type == null)
            {
                throw new InvalidOperationException("Cannot resolve member type");
            }

            if (type != row.GetType())
            {
                throw new InvalidOperationException(string.Format("Cannot add row type {0} to table type {1}", row.GetType().Name, this.Table.GetType().Name));
            }
            // Both steps share one args object, so a RowAdding handler's Cancel reaches
            // OnRowAdded.
            DataRowEventArgs e = new DataRowEventArgs(row, DataRowAction.Add);
            OnRowAdding(e);
            OnRowAdded(e);
        }

        /// <summary>
        /// A RowCollectionClearing handler may cancel. Clearing empties the list without touching
        /// the rows' Parent, RowState or related rows.
        /// </summary>
        public void Clear()
        {
            System.ComponentModel.CancelEventArgs e = new CancelEventArgs();
            OnRowCollectionClearing(e);  

            if (e.Cancel)
            {
                return;
            }
            this.List.Clear();
            OnRowCollectionCleared(EventArgs.Empty);
        }

        public DataRow[] ToArray()
        {
            return (DataRow[])List.ToArray(typeof(DataRow));
        }

        public bool Contains(DataRow row)
        {
            return List.Contains(row);
        }

        public void Delete(DataRow row)
        {
            // Follows the same pattern as Add: a RowDeleting handler may cancel through the shared
            // args.
            DataRowEventArgs e = new DataRowEventArgs(row, DataRowAction.Delete);
            OnRowDeleting(e);
            OnRowDeleted(e); 
        }

        #endregion
   }
}
