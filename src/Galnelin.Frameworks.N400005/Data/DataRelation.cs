/*
 * Links rows of a parent table to rows of a child table by comparing a named property on each
 * side. Each public method first checks that the given row belongs to the expected table. It then
 * keeps the other table's rows whose RowState fits the state mask. Finally a private overload
 * reads both properties by reflection and keeps rows whose values compare equal under a
 * current-culture Comparer.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Galnelin.Frameworks.N400005.Data
{
    public sealed class DataRelation : DataRelative
    {
        public DataRelation(string name, DataTable parent, string parentpropertyname, DataTable child, string childpropertyname)
            : base(name, parent, parentpropertyname, child, childpropertyname)
        {}

        /// <summary>
        /// Reads the parent row's property once, then looks up the child property on each
        /// candidate's runtime type; DataRelationCollection.Add has already checked that both
        /// properties exist on the tables' member types.
        /// </summary>
        private DataRow[] ChildRelations(DataRow row, DataRow[] rows)
        {
            System.Collections.Comparer comparer = new System.Collections.Comparer(System .Globalization .CultureInfo .CurrentCulture );
            BindingFlags bindings = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            Type ptype = row.GetType();
            PropertyInfo pprop = ptype.GetProperty(parentfield, bindings);

            object pvalue = pprop.GetValue(row, null);

            DataRow[] children = Array.FindAll<DataRow>(rows, delegate(DataRow r)
            {
                Type ctype = r.GetType();
                PropertyInfo cprop = ctype.GetProperty(childfield, bindings);
                object cvalue = cprop.GetValue(r, null);
                // Comparer treats two nulls as equal, so a null parent key matches child rows
                // whose key is also null.
                return comparer.Compare(pvalue, cvalue) == 0;
            });
            return children;
        }

        private DataRow[] ParentRelations(DataRow row, DataRow[] rows)
        {
            System.Collections.Comparer comparer = new System.Collections.Comparer(System .Globalization .CultureInfo .CurrentCulture );
            BindingFlags bindings = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            Type ctype = row.GetType();
            PropertyInfo cprop = ctype.GetProperty(childfield, bindings);

            object cvalue = cprop.GetValue(row, null);

            DataRow[] parents = Array.FindAll<DataRow>(rows, delegate(DataRow r)
            {
                Type ptype = r.GetType();
                PropertyInfo pprop = ptype.GetProperty(parentfield, bindings);
                object pvalue = pprop.GetValue(r, null);
                return comparer.Compare(cvalue, pvalue) == 0;
            });
            return parents;
        }

        public DataRow[] ParentRelations(DataRow childrow, DataRowState state)
        {
            // The row's Parent is its DataRowCollection and is dereferenced here, so the row must
            // currently sit in a collection.
            if (childrow.Parent.Table != child)
            {
                throw new InvalidOperationException(string.Format("Table row supplied is not from child table {0}", child.Name));
            }

            DataRow[] parents = Array.FindAll<DataRow> (parent.Rows.ToArray (), delegate(DataRow r)
            {
                // state acts as a mask: a row passes when state & RowState equals RowState, that
                // is, when every bit of its state is also set in state.
                return (state & r.RowState) == r.RowState;
            });
            return ParentRelations(childrow, parents);
        }

        public DataRow[] ChildRelations(DataRow parentrow, DataRowState state)
        {
            if (parentrow.Parent.Table != parent)
            {
                throw new InvalidOperationException(string.Format("Table row supplied is not from parent table {0}", parent.Name));
            }

            // Same mask test as ParentRelations, applied to the child table's rows before matching
            // keys.
            DataRow[] children = Array.FindAll<DataRow>(child.Rows.ToArray(), delegate(DataRow r)
            {
                return (state & r.RowState) == r.RowState;
            });
            return ChildRelations(parentrow, children);
        }
    }
}
