using System;

namespace Galnelin.XML.N470005
{
	/// <summary>
	/// A named value: an element's text or an attribute.
	/// </summary>
	public class BaseNode
	{
		internal String Name;
		String value;

		internal BaseNode(String name, String value)
		{
			Name = name;
			this.value = value;
		}

		/// <summary>
		/// The text; "" when there is none.
		/// </summary>
		public String Value
		{
			get { return value; }
			set { this.value = value; }
		}
	}
}
