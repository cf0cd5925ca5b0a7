/*
 * Parses a response XML string and turns each /root/methodresponse/params/param element into a
 * typed value. Each value attribute is converted to the type named in the type attribute, and a
 * response with no param elements yields an empty array.
 */
namespace Galnelin.IO.N440006.XML
{
	using System;
	using System.Xml;
	using System.IO;
	using System.Xml.XPath;

	class Deserializer
	{
		internal Deserializer()
		{
		}

		internal object[] Deserialize(string xml)
		{
			XPathNavigator _nav = CreateNavigator(xml);
			XPathNodeIterator _iterator = Parameters(_nav);

			if (_iterator.Count > 0)
				return GetValues(_iterator);
			else
				return new object[0];
		}

		private XPathNavigator CreateNavigator(string xml)
		{
			StringReader _sr = new StringReader(xml);
			XmlTextReader _reader = new XmlTextReader(_sr);
			// With no resolver, references to external resources in the response are not loaded.
			_reader.XmlResolver = null;
			XPathDocument _doc = new XPathDocument(_reader, XmlSpace.None);
			XPathNavigator _nav = _doc.CreateNavigator();
			_reader.Close();
			_sr.Close();

			return _nav;
		}

		private string AttributeValue(XPathNavigator nav, string attributename)
		{
			if ( nav.MoveToAttribute(attributename, "") )
			{
				string _value = nav.Value;
				// Moves the navigator back to the element, so the next attribute lookup starts
				// from it.
				nav.MoveToParent();
				return _value;
			}
			else
				return String.Empty;
		}

		private XPathNodeIterator Parameters(XPathNavigator nav)
		{
			XPathExpression _call = nav.Compile("/root/methodresponse/params/param");
			XPathNodeIterator _iterator = nav.Select(_call);
			Console.WriteLine(_iterator.Count);
			return _iterator;
		}

		private object[] GetValues(XPathNodeIterator iterator)
		{
			object[] _params = new object[iterator.Count];
			XPathNavigator _nav = null;

			while (iterator.MoveNext())
			{
				_nav = iterator.Current.Clone();
				object _value = AttributeValue(_nav, "value");
				string _type = AttributeValue(_nav, "type");
				// Type names arrive as short names such as Int32, so System. is prefixed to let
				// Type.GetType find System.Int32.
				if ( !_type.StartsWith("System.") )
					_type = String.Format("System.{0}", _type);
				System.Type _t = System.Type.GetType(_type);
				// CurrentPosition is 1-based, so the first param lands in slot 0.
				_params[iterator.CurrentPosition-1] = System.Convert.ChangeType(_value, _t);
			}

			return _params;
		}
	}
}
