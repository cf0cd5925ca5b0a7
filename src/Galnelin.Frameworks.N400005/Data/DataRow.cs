/*
 * Abstract base for typed rows that track their change state and can snapshot and restore their
 * own fields by reflection. A row belongs to at most one DataRowCollection, which it notifies
 * before and after a value change and which sets RowState on add, change and delete. Two restore
 * mechanisms exist side by side. AcceptChanges captures a baseline in originals, which
 * RejectChanges restores. SaveState pushes a binary-serialized snapshot of the undoable fields
 * onto a stack, and UndoState pops the newest one. Every field walk starts at the runtime type and
 * climbs base types until it reaches DataRow, so only fields declared by subclasses are captured.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using Galnelin.Frameworks.N400005.Attributes;
using Galnelin.Frameworks.N400005.Interfaces;

namespace Galnelin.Frameworks.N400005.Data
{
    [Serializable]
    public abstract class DataRow: IFilterComparable
    {
        #region Members
        /// <summary>
        /// Owning collection; null while the row is detached. OnRowAdded sets it and Remove clears
        /// it.
        /// </summary>
        private DataRowCollection parent;
        private DataRowState state;
        /// <summary>
        /// State that RejectChanges returns to; AcceptChanges sets it to Original.
        /// </summary>
        private DataRowState original;
        /// <summary>
        /// Edit stack of serialized snapshots; its depth is EditLevel.
        /// </summary>
        [NotUndoable]private Stack stack;
        /// <summary>
        /// Static, set to typeof(DataRow) by every constructor; it is the type at which the field
        /// walks stop.
        /// </summary>
        [NotUndoable]private static Type undoabletype;
        /// <summary>
        /// Baseline values keyed "DeclaringTypeName!FieldName"; InitializeValues fills it.
        /// </summary>
        [NotUndoable] private Hashtable originals; 
        #endregion

        #region Abstracts 
        protected internal abstract object GetID();
        #endregion


        #region Protected
        /// <summary>
        /// When the row is attached, lets the collection raise RowChanging, which throws if the
        /// table forbids edits; the caller reads any Cancel a handler set from the returned args. A
        /// detached row gets the args back without any event.
        /// </summary>
        protected DataRowChangingEventArgs RowChangingEvent(object proposedvalue)
        {
            DataRowChangingEventArgs args = new DataRowChangingEventArgs(this, DataRowAction.Change, proposedvalue);
            if (parent == null)
            {
                return args;
            }
            parent.OnRowChanging(args);
            return args;
        }

        /// <summary>
        /// Unlike RowChangingEvent, it assumes the row is attached.
        /// </summary>
        protected virtual void OnChanging(DataRowChangingEventArgs e)
        {
            parent.OnRowChanging(e);
        }

        /// <summary>
        /// Skips the notification when the row is detached or a RowChanging handler cancelled.
        /// Otherwise it passes the proposed and old values, so the collection can mark the row
        /// Modified and update related rows.
        /// </summary>
        protected virtual void OnChanged(DataRowChangingEventArgs e, object oldvalue)
        {
            if (parent == null)
            {
                return;
            }
            if (e.Cancel)
            {
                return;
            }
            DataRowChangedEventArgs args = new DataRowChangedEventArgs(e.Row, e.Action);

            parent.OnRowChanged(args, e.Proposed, oldvalue);
        }

        #endregion
        #region Internals
        protected internal bool HasChanges
        {
            // True for Added, Modified, Deleted or any state other than Original and Detached; the
            // non-short-circuit & gives the same result as &&.
            get { return ((RowState != DataRowState.Original) & (RowState != DataRowState.Detached)); }
        }

        protected internal int EditLevel
        {
            get { return stack.Count; }
        }
        #endregion    

        #region Constructor
        /// <summary>
        /// No baseline is taken here: originals stays empty until AcceptChanges, so a RejectChanges
        /// before the first accept finds no keys and passes null to each subclass field.
        /// </summary>
        protected DataRow()
        {
            stack = new Stack();
            undoabletype = typeof(DataRow);
            originals = new Hashtable();
        }
        #endregion

        #region Static methods
        public static DataRow Empty()
        {
            return new DataRowEmpty();
        }
        #endregion

        #region Properties
        public DataTable Table
        {
            get { return parent.Table; }
        }

        public DataRowState RowState
        {
            get { return state; }
            internal set { state = value; }
        }

        internal DataRowCollection Parent
        {
            get { return parent; }
            set {
                parent = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Empties the edit stack, makes Original both the current and the fallback state, then
        /// records the current field values as the new baseline.
        /// </summary>
        internal void AcceptChanges()
        {
            if (stack.Count > 0)
            {
                do
                {
                    stack.Pop();
                }
                while (stack.Count > 0);
            }
            this.original = DataRowState.Original;
            this.state = DataRowState.Original;
            InitializeValues();
        }

        /// <summary>
        /// Restores fields and state from the accept-time baseline.
        /// </summary>
        internal void RejectChanges()
        {
            // ResetValues restores every subclass field, NotUndoable ones included, and leaves the
            // edit stack untouched.
            ResetValues();
            this.state = original;
        }

        public void Delete()
        {
            parent.Delete(this);
        }

        protected bool IsUndoable(FieldInfo field)
        {
            return (Attribute.IsDefined(field, typeof(NotUndoableAttribute)) == false);
        }

        /// <summary>
        /// Keys carry the declaring type, so same-named fields at different levels stay apart; a
        /// field price declared in Order becomes "Order!price". For Order : BaseOrder : DataRow,
        /// the walk visits Order, then BaseOrder, and stops at DataRow.
        /// </summary>
        protected void InitializeValues()
        {
            Type type = this.GetType();
            this.originals.Clear();
            do
            {
                FieldInfo[] fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

                foreach (FieldInfo f in fields)
                {
                    // GetFields also returns inherited non-private fields, so this check keeps
                    // each field at the level that declares it; otherwise Hashtable.Add would
                    // throw on a repeated key.
                    if (object.ReferenceEquals(f.DeclaringType, type))
                    {
                        string key = f.DeclaringType.Name +"!"+ f.Name;
                        originals.Add(key, f.GetValue(this));
                    }
                }
                type = type.BaseType;
            } while (!object.ReferenceEquals(type, undoabletype));
        }

        /// <summary>
        /// Runs the same walk as InitializeValues and writes back the stored value for each key.
        /// </summary>
        protected void ResetValues()
        {
            Type type = this.GetType();
            do
            {
                FieldInfo[] fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

                foreach (FieldInfo f in fields)
                {
                    if (object.ReferenceEquals(f.DeclaringType, type))
                    {
                        string key = f.DeclaringType.Name +"!"+ f.Name;
                        f.SetValue(this, originals[key]);
                    }
                }
                type = type.BaseType;
            } while (!object.ReferenceEquals(type, undoabletype));
        }

        /// <summary>
        /// Takes a snapshot of the undoable subclass fields only. Serializing the table makes a
        /// deep copy, so later changes to referenced objects do not alter the snapshot; every value
        /// must be serializable or Serialize throws.
        /// </summary>
        public void SaveState()
        {
            Type type = this.GetType();
            Hashtable values = new Hashtable();
            do
            {
                FieldInfo[] fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

                foreach (FieldInfo f in fields)
                {
                    if(object.ReferenceEquals(f.DeclaringType, type) && IsUndoable(f))
                    {
                        string key = f.DeclaringType.Name +"!"+ f.Name;
                        values.Add(key, f.GetValue(this));
                    }
                }
                type = type.BaseType;
            } while (!object.ReferenceEquals(type, undoabletype));

            {
                using (MemoryStream stream = new MemoryStream())
                {
                    BinaryFormatter f = new BinaryFormatter();
                    f.Serialize(stream, values);
                    this.stack.Push(stream.ToArray());
                }
            }
        }

        /// <summary>
        /// Does nothing when the stack is empty. Otherwise it pops the newest snapshot, so
        /// SaveState, SaveState, UndoState returns the fields to their values at the second save.
        /// RowState is a DataRow field, so it is not restored.
        /// </summary>
        public void UndoState()
        {
            if (EditLevel > 0)
            {
                MemoryStream stream = new MemoryStream((byte[])stack.Pop());
                stream.Position = 0;
                BinaryFormatter f = new BinaryFormatter();
                Hashtable values = (Hashtable)f.Deserialize(stream);
                Type type = this.GetType();
                do
                {
                    FieldInfo[] fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

                    foreach (FieldInfo fi in fields)
                    {
                        if (object.ReferenceEquals(fi.DeclaringType, type) && IsUndoable(fi))
                        {
                            string key = fi.DeclaringType.Name + "!" + fi.Name;
                            fi.SetValue(this, values[key]);
                        }
                    }
                    type = type.BaseType;
                } while (!object.ReferenceEquals(type, undoabletype));
            }
        }

        /// <summary>
        /// Uses a current-culture Comparer, so string values compare under the current culture.
        /// </summary>
        public bool HasValue(string propertyname, object value)
        {
            System.Collections.Comparer comparer = new System.Collections.Comparer(System .Globalization .CultureInfo .CurrentCulture);
            return HasValue(propertyname, value, comparer);
        }

        public bool HasValue(string propertyname, object value, System.Collections.Comparer comparer)
        {
            // DeclaredOnly limits the lookup to properties declared on the runtime type itself, so
            // a property inherited from an intermediate base class is not found and this throws.
            BindingFlags bindings = BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

            PropertyInfo prop = GetType().GetProperty(propertyname, bindings);
            if (prop == null)
            {
                throw new InvalidOperationException(string.Format("Property {0} does not exist", propertyname));
            }

            return comparer.Compare(prop.GetValue(this, null), value) == 0;
        }
        #endregion
    }
}
