using System;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using System.IO;

namespace Galnelin.Executables.N100003a.XML
{
    internal class Deserializer
    {
        //keeps a copy of the navigator (XML Document) between calls to different methods of the class
        XPathNavigator nav;

        internal Deserializer()
        {

        }

        #region Private Methods

        private XPathNavigator CreateNavigator(string xml)
        {
            //creates a document navigator from xml text
            StringReader sr = new StringReader(xml);
            XmlTextReader xtr = new XmlTextReader(sr);
            // A document that contains a DTD throws here instead of being parsed.
            xtr.DtdProcessing = DtdProcessing.Prohibit;
            //create document and generate a navigator
            XPathDocument xpd = new XPathDocument(xtr, XmlSpace.None);
            XPathNavigator nav = xpd.CreateNavigator();
            // XPathDocument has already read the whole input, so the readers can be closed before
            // the navigator is used.
            xtr.Close();
            sr.Close();
            return nav;
        }

        private string AttributeValue(XPathNavigator nav, string attributename)
        {
            //returns the value of an attribute from the current position in the document
            if (nav.MoveToAttribute(attributename, ""))
            {
                string returned = nav.Value;
                // The navigator goes back to the element so the next attribute lookup starts from
                // the same node.
                nav.MoveToParent();
                return returned;   
            }
            return string.Empty;
        }

        private XPathNodeIterator Parameters(XPathNavigator nav)
        {
            //returns an iterator that iterates on the parameter nodes
            XPathExpression expression = nav.Compile("/root/methodcall/params/param");
            XPathNodeIterator iterator = nav.Select(expression);
            return iterator;
        }

        private object[] GetValues(XPathNodeIterator iterator)
        {
            //iterates and returns an array of parameter values
            object[] values = new object[iterator.Count];
            XPathNavigator node = null;
            // CurrentPosition is 1-based, so the value at position 1 goes to index 0. A missing
            // value attribute yields an empty string. A short type such as "Int32" becomes
            // "System.Int32".
            while (iterator.MoveNext())
            {
                // The clone is moved by AttributeValue, so the iterator's own position is left
                // alone.
                node = iterator.Current.Clone();
                //the value of parameters is in the value attribute
                object nodevalue = AttributeValue(node, "value");
                //type also indicates the type of the parameter
                string strtype = AttributeValue(node, "type");
                //in defined format the short typename must be preceded with system
                if (!strtype.StartsWith("System."))
                    strtype = string.Format("System.{0}", strtype);
                //retrieve the object type
                Type type = Type.GetType(strtype);
                //place converted value in values array using the position of the iterator object
                values[iterator.CurrentPosition - 1] = Convert.ChangeType(nodevalue, type);
            }
            //return the array of objects as parameters
            return values;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// This must be called before Method() or Parameters(), which use the stored navigator.
        /// </summary>
        internal void Deserialize(string xml)
        {
            //create protected navigator
            nav = CreateNavigator(xml);
        }

        internal string Method()
        {
            //retrieves the name of the method that will be called         
            XPathExpression expression = nav.Compile("/root/methodcall/method/@name");
            XPathNodeIterator iterator = nav.Select(expression);
            XPathNavigator node = null;
            // Only the first method element is used. If it is absent, the result is an empty
            // string.
            if (iterator.MoveNext())
            {
                //return attribute value as name
                node = iterator.Current.Clone();
                return node.Value;
            }
            return string.Empty;
        }

        internal object[] Parameters()
        {
            //gets the object array containing the parameters for the call
            XPathNodeIterator pnodes = Parameters(nav);
            // If there are no param nodes, an empty array is returned, never null.
            if (pnodes.Count > 0)
                return GetValues(pnodes);
            return new object[0];
        }

        #endregion
    }
}
