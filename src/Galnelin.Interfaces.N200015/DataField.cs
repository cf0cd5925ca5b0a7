/*
 * Describes one data field by name, System.Type and whether it is a key; the constructor sets all
 * three and nothing changes them afterwards.
 */
namespace Galnelin.Interfaces.N200015
{
	public class DataField
	{
		private string field=null;
		private System.Type datatype=null;
		private bool key=false;
		public DataField(string field, System.Type datatype, bool iskey)
		{
			this.field=field;
			this.datatype=datatype;
			this.key=iskey;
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
		public bool IsKey
		{
			get {
				return key;
			}
		}
	}
}
