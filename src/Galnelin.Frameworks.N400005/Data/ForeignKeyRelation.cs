/*
 * Links a parent and a child DataTable through named properties read by reflection, and cascades
 * key changes and deletions between them when Rule is Cascade. Relations is the shared search: it
 * returns the rows of a table whose property equals a given value. UpdateRelated stores the old
 * and new key values in fields that the update methods and DeleteRelatedParents read, so those
 * fields must be set before any of them run. DeleteRelatedChildren takes the parent row instead.
 * With Rule None, each of the four cascade methods does nothing.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Reflection;

namespace Galnelin.Frameworks.N400005.Data
{
    public sealed class ForeignKeyRelation : DataRelative
    {
        private AcceptRejectRule rule;
        /// <summary>
        /// Both are set only by UpdateRelated and keep the values of its last call. They start as
        /// null, and Relations matches no row for a null value.
        /// </summary>
        private object originalvalue, currentvalue;

        public ForeignKeyRelation(string foreignkeyname, DataTable parent, string parentpropertyname, DataTable child, string childpropertyname, AcceptRejectRule rule)
            : base(foreignkeyname, parent, parentpropertyname, child, childpropertyname)
        {
            this.rule = rule;
        }

        public AcceptRejectRule Rule
        {
            get { return rule; }
            set { rule = value; }
        }

        /// <summary>
        /// Searches the parent table by parentfield; ChildRelations below does the same for the
        /// child table by childfield.
        /// </summary>
        private DataRow[] ParentRelations(Comparer comparer, BindingFlags bindings, object matchvalue)
        {
            return Relations(parent, parentfield, matchvalue, comparer, bindings);
        }

        private DataRow[] ChildRelations(Comparer comparer, BindingFlags bindings, object matchvalue)
        {
            return Relations(child, childfield, matchvalue, comparer, bindings);
        }

        /// <summary>
        /// The property is looked up on each row's runtime type with the given bindings. A row
        /// matches only if both values are non-null, have the same runtime type and Compare returns
        /// 0. Example: a stored 5L does not match an int 5, because the type check fails before
        /// Compare is reached.
        /// </summary>
        private DataRow[] Relations(DataTable table, string field, object matchvalue, Comparer comparer, BindingFlags bindings)
        {
            return Array.FindAll(table.Rows.ToArray(), delegate(DataRow r)
            {
                Type ctype = r.GetType();
                PropertyInfo cprop = ctype.GetProperty(field, bindings);
                object cvalue = cprop.GetValue(r, null);
                return matchvalue != null && cvalue != null
                    && matchvalue.GetType().Equals(cvalue.GetType())
                    && comparer.Compare(matchvalue, cvalue) == 0;
            });
        }

        /// <summary>
        /// The parent search uses originalvalue and not the child row's own value, so it gives the
        /// same rows on every pass of the outer loop. Delete is called only on parents whose
        /// RowState is exactly Deleted.
        /// </summary>
        internal void DeleteRelatedParents()
        {
            Comparer comparer = new Comparer(CultureInfo.CurrentCulture);
            BindingFlags bindings = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

            if (rule == AcceptRejectRule.Cascade)
            {
                foreach (DataRow row in child.Rows)
                {
                    Type rtype = row.GetType();
                    PropertyInfo rprop = rtype.GetProperty(childfield, bindings);
                    object rvalue = rprop.GetValue(row, null);
                    DataRow[] prows = ParentRelations(comparer, bindings, originalvalue);
                    foreach (DataRow prow in prows)
                    {
                        if (prow.RowState == DataRowState.Deleted)
                        {
                            prow.Delete();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the children holding the parent row's key, unless already deleted.
        /// </summary>
        internal void DeleteRelatedChildren(DataRow prow)
        {
            Comparer comparer = new Comparer(CultureInfo.CurrentCulture);
            BindingFlags bindings = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

            if (rule == AcceptRejectRule.Cascade)
            {
                // The parent row's key is read by reflection and used to find its children. Rows
                // already exactly Deleted are skipped, so Delete is not called on them a second
                // time.
                DataRow[] rows = ChildRelations(comparer, bindings, prow.GetType().GetProperty(parentfield, bindings).GetValue(prow, null));
                foreach (DataRow row in rows)
                {
                    if (row.RowState != DataRowState.Deleted)
                    {
                        row.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// For each changed child row, every parent still holding originalvalue gets currentvalue.
        /// Example: old 5, new 7: the first changed child moves the parents with 5 to 7, and later
        /// changed children find no parent still holding 5.
        /// </summary>
        internal void UpdateRelatedParents()
        {
            Comparer comparer = new Comparer(CultureInfo.CurrentCulture);
            BindingFlags bindings = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

            if (rule == AcceptRejectRule.Cascade)
            {
                foreach (DataRow row in child.Rows)
                {
                    if (row.HasChanges)
                    {
                        DataRow[] prows = ParentRelations(comparer, bindings, originalvalue);
                        foreach (DataRow prow in prows)
                        {
                            Type prtype = prow.GetType();
                            PropertyInfo prprop = prtype.GetProperty(parentfield, bindings);
                            prprop.SetValue(prow, currentvalue, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors UpdateRelatedParents: for each changed parent row, every child still holding
        /// originalvalue in childfield gets currentvalue. After the first changed parent has
        /// rewritten the children, the later searches find none.
        /// </summary>
        internal void UpdateRelatedChildren()
        {
            Comparer comparer = new Comparer(CultureInfo.CurrentCulture);
            BindingFlags bindings = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

            if (rule == AcceptRejectRule.Cascade)
            {
                foreach (DataRow prow in parent.Rows)
                {
                    if (prow.HasChanges)
                    {
                        DataRow[] rows = ChildRelations(comparer, bindings, originalvalue);
                        foreach (DataRow row in rows)
                        {
                            Type prtype = row.GetType();
                            PropertyInfo prprop = prtype.GetProperty(childfield, bindings);
                            prprop.SetValue(row, currentvalue, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the old and new key values, then runs the updates before the deletes; the deletes
        /// still search by the old value. A changed row reaches the related rows only when its
        /// parent field holds the new value; a new identity comes without a row.
        /// </summary>
        public void UpdateRelated(DataRow row, object oldvalue, object newvalue)
        {
            // object.Equals compares by value and type. A boxed int 7 equals newvalue 7, but a
            // long 7 does not, and the method then returns without storing anything.
            if (row != null && !object.Equals(row.GetType().GetProperty(parentfield, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(row, null), newvalue))
            {
                return;
            }
            this.originalvalue = oldvalue;
            this.currentvalue = newvalue;
            UpdateRelatedParents();
            UpdateRelatedChildren();
            DeleteRelatedParents();
        }
    }
}
