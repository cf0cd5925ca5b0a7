using System;
using System.IO;
using System.Xml;

namespace Galnelin.XML.N470005
{
	/// <summary>
	/// A settings tree kept as plain XML: a section element per key under the root, and under
	/// those nodes with a text value and attributes.
	/// </summary>
	public class Configuration
	{
		Node root = new Node("configuration");

		public Configuration()
		{
		}

		public Node Root
		{
			get { return root; }
		}

		/// <summary>
		/// Adds a section (an empty node) under the parent.
		/// </summary>
		public Node CreateKey(Node parent, String name)
		{
			Node key = new Node(name);
			parent.AddNode(key);

			return key;
		}

		public void CreateNode(Node parent, String name, String value)
		{
			parent.AddNode(new Node(name, value));
		}

		/// <summary>
		/// The section under the root with the name, or null.
		/// </summary>
		public Node FindKeySection(String name)
		{
			return root.FindNode(name, false);
		}

		public Node FindNode(Node parent, String name, bool unused)
		{
			return parent.FindNode(name, unused);
		}

		/// <summary>
		/// The node in the section with the name, or null when either is missing.
		/// </summary>
		public Node FindNode(String section, String name, bool unused)
		{
			Node key = FindKeySection(section);

			return key == null ? null : key.FindNode(name, unused);
		}

		/// <summary>
		/// Replaces the tree with the one in the XML text.
		/// </summary>
		public void Load(String xml)
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(xml);

			root = Read(document.DocumentElement);
		}

		public String Serialize()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.OmitXmlDeclaration = true;

			StringWriter sw = new StringWriter();
			XmlWriter writer = XmlWriter.Create(sw, settings);
			Write(writer, root);
			writer.Close();

			return sw.ToString();
		}

		static Node Read(XmlElement element)
		{
			Node node = new Node(element.Name);
			foreach (XmlAttribute attribute in element.Attributes) node.AddAttribute(attribute.Name, attribute.Value);

			foreach (XmlNode child in element.ChildNodes)
			{
				if (child.NodeType == XmlNodeType.Element) node.AddNode(Read((XmlElement)child));
				else if (child.NodeType == XmlNodeType.Text) node.Value += child.Value;
			}

			return node;
		}

		static void Write(XmlWriter writer, Node node)
		{
			writer.WriteStartElement(node.Name);
			if (node.Attributes != null) foreach (BaseNode attribute in node.Attributes) writer.WriteAttributeString(attribute.Name, attribute.Value);

			if (node.Value.Length > 0) writer.WriteString(node.Value);
			if (node.Nodes != null) foreach (Node child in node.Nodes) Write(writer, child);

			writer.WriteEndElement();
		}
	}
}
