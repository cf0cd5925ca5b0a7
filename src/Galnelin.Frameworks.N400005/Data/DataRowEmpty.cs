/*
 * Placeholder row returned by DataRow.Empty; its ID is always zero.
 */
namespace Galnelin.Frameworks.N400005.Data
{
    public class DataRowEmpty: DataRow
    {
        internal DataRowEmpty()
        {}

        protected internal override object GetID()
        {
            return 0;
        }
    }
}
