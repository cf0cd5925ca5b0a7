/*
 * Subclasses DataRowChangeEventArgs without adding members; the constructor forwards row and
 * action unchanged to the base.
 */
using System.Data;

namespace Galnelin.Frameworks.N400005.Data
{
    public class DataRowChangedEventArgs : DataRowChangeEventArgs
    {
        public DataRowChangedEventArgs(DataRow row, DataRowAction action) :
            base(row, action) { }
    }
}
