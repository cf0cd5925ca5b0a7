/*
 * Extends DataField with an ADO.NET ParameterDirection; the Input initializer is always
 * overwritten by the constructor argument.
 */
using System.Data;

namespace Galnelin.Interfaces.N200015
{
	public class DataProcedureField : DataField
	{
		private ParameterDirection direction=ParameterDirection.Input;
		public DataProcedureField (string field, System.Type datatype, bool iskey, ParameterDirection direction): base(field, datatype, iskey)
		{
			this.direction=direction;
		}
		public ParameterDirection Direction
		{
			get {
				return direction;
			}
		}
	}
}
