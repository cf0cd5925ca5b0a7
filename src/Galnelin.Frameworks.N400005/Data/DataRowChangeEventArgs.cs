/*
 * Event arguments for row changes. The abstract base carries the row and the action.
 * DataRowChangingEventArgs adds the proposed value and a Cancel flag, which DataRow.OnChanged
 * reads after the RowChanging handlers run, skipping the changed notification when it is set.
 */
using System;

namespace Galnelin.Frameworks.N400005.Data
{
    public abstract class DataRowChangeEventArgs: EventArgs
    {
        private DataRowAction action;
        private DataRow row;

        protected DataRowChangeEventArgs(DataRow row, DataRowAction action)
        {
            this.action = action;
            this.row = row;
        }

        public DataRow Row
        {
            get { return this.row; }
        }

        public DataRowAction Action
        {
            get { return this.action; }
        }
    }

    public class DataRowChangingEventArgs: DataRowChangeEventArgs
    {
        private bool cancel;
        private object proposedvalue;

        public DataRowChangingEventArgs(DataRow row, DataRowAction action, object proposed): base(row, action)
        {
            proposedvalue = proposed;
        }

        /// <summary>
        /// Starts false; a RowChanging handler sets it to veto the change.
        /// </summary>
        public bool Cancel
        {
            get { return this.cancel; }
            set { this.cancel = value; }
        }

        public object Proposed
        {
            get { return proposedvalue; }
        }
    }
}
