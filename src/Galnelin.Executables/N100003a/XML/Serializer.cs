using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.IO;

namespace Galnelin.Executables.N100003a.XML
{
    internal class Serializer
    {
        XmlTextWriter xw;
        MemoryStream ms;

        internal Serializer()
        {
            ms = new MemoryStream();
            //utf8 encoding without bom
            Encoding codec = new UTF8Encoding(false);
            //creates a new xmltextwriter
            xw = new XmlTextWriter(ms, codec);
            xw.Formatting = Formatting.Indented;
            xw.Indentation = 4;
        }

        internal string Serialize(string method, Object[] parameters)
        {
            //serializes the method and parameter to send to the client (root is the default element name)
            xw.WriteStartDocument(true);
            //root element
            xw.WriteStartElement("root");
            //method response element
            xw.WriteStartElement("methodresponse");
            //create a method node with the name attribute
            xw.WriteStartElement("method");
            xw.WriteAttributeString("name", method);
            xw.WriteEndElement();
            //parameters start
            xw.WriteStartElement("params");
            //parameter nodes added
            if (parameters != null)
            {
                //parameters have attributes for value and for their type, a null goes as an empty string
                foreach (object parameter in parameters)
                {
                    xw.WriteStartElement("param");
                    xw.WriteAttributeString("value", Convert.ToString(parameter));
                    xw.WriteAttributeString("type", (parameter ?? string.Empty).GetType().Name);
                    xw.WriteEndElement();
                }
            }
            //parameters end
            xw.WriteEndElement();
            //method response end
            xw.WriteEndElement();
            //root end
            xw.WriteEndElement();
            xw.WriteEndDocument();
            xw.Flush();
            //read the created xml into a string to return
            string returned = Encoding.UTF8.GetString(ms.ToArray());
            xw.Close();
            return returned;
        }
    }
}
