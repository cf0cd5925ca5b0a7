/*
 * Carries a field name, its System.Type and an array of values, all set once by the constructor
 * and exposed only through getters.
 */
namespace Galnelin.Interfaces.N200015
{
	public class DataCriteria
	{
		private string field=null;
		private System.Type datatype=null;
		private object[] values;
		public DataCriteria(string field, System.Type datatype, object[] values)
		{
			this.field=field;
			this.datatype=datatype;
			this.values=values;
		}
		public string Field
		{
			get {
				return field;
			}
		}
		public System.Type DataType
		{
			get {
				return datatype;
			}
		}
		public object[] Values
		{
			get {
				// Returns the stored array itself rather than a copy, so a caller shares it with
				// this object.
				return this.values;
			}
		}
	}
}
