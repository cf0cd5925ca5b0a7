/*
 * Cancelable arguments naming a row and the action on it; DataRowCollection passes a single
 * instance through both the before and after steps of an add or delete.
 */
using System;
using System.ComponentModel;

namespace Galnelin.Frameworks.N400005.Data
{
    public class DataRowEventArgs : CancelEventArgs
    {
        private DataRowAction action;
        private DataRow row;

        public DataRowEventArgs(DataRow row, DataRowAction action)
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
}
