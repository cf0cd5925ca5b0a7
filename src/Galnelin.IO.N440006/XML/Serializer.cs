/*
 * Writes credentials, a method name and parameters as an indented UTF-8 XML request string. The
 * writer and stream are created in the constructor and closed by Serialize, so each instance
 * serves one call.
 */
namespace Galnelin.IO.N440006.XML
{
	using System;
	using System.Xml;
	using System.IO;
	using System.Text;
	using System.Net;

	class Serializer
	{
		private XmlTextWriter xw;
		private MemoryStream ms;

		internal Serializer()
		{
			ms = new MemoryStream();
			// UTF8Encoding(false) writes no byte order mark, so the returned string starts with
			// the XML declaration.
			Encoding encoding = new UTF8Encoding(false);
			xw = new XmlTextWriter(ms, encoding);
			xw.Formatting = Formatting.Indented;
			xw.Indentation = 4;
		}

		internal string Serialize(NetworkCredential credentials, string method, object[] parameters)
		{
			xw.WriteStartDocument(true);
			xw.WriteStartElement("root");
			xw.WriteStartElement("methodcall");
			xw.WriteStartElement("credentials");
			xw.WriteAttributeString("userid", credentials.UserName);
			xw.WriteAttributeString("password", credentials.Password);
			xw.WriteEndElement();

			xw.WriteStartElement("method");
			xw.WriteAttributeString("name", method);
			xw.WriteEndElement();

			xw.WriteStartElement("params");
			if (parameters != null)
			{
				foreach (object o in parameters)
				{
					xw.WriteStartElement("param");
					// A null goes as an empty string
					xw.WriteAttributeString("value", Convert.ToString(o));
					// Only the short type name is written; a null is typed String, so it reads
					// back as an empty string.
					xw.WriteAttributeString("type", (o ?? String.Empty).GetType().Name);
					xw.WriteEndElement();
				}
			}
			xw.WriteEndElement();

			xw.WriteEndElement();
			xw.WriteEndElement();
			xw.WriteEndDocument();
			xw.Flush();
			// Flush must come before ToArray, or buffered output would be missing from the string.
			String XmlizedString = Encoding.UTF8.GetString(ms.ToArray());
			xw.Close();

			return XmlizedString;
		}
	}
}
