using System;
using System.Collections.Generic;

namespace Galnelin.XML.N470005
{
	/// <summary>
	/// An element with a text value, attributes and child elements, all kept in order.
	/// </summary>
	public class Node : BaseNode
	{
		List<BaseNode> attributes = new List<BaseNode>();
		List<Node> nodes = new List<Node>();

		public Node(String name) : this(name, String.Empty)
		{
		}

		public Node(String name, String value) : base(name, value)
		{
		}

		/// <summary>
		/// The attributes in the order they were added; null when there are none.
		/// </summary>
		public BaseNode[] Attributes
		{
			get { return attributes.Count == 0 ? null : attributes.ToArray(); }
		}

		/// <summary>
		/// The child nodes in the order they were added; null when there are none.
		/// </summary>
		public Node[] Nodes
		{
			get { return nodes.Count == 0 ? null : nodes.ToArray(); }
		}

		/// <summary>
		/// The first direct child with the name, or null. Every caller passes false for the second
		/// argument, which is not used.
		/// </summary>
		public Node FindNode(String name, bool unused)
		{
			return nodes.Find(delegate(Node n) { return n.Name == name; });
		}

		public void AddNode(Node node)
		{
			nodes.Add(node);
		}

		public void AddAttribute(String name, String value)
		{
			attributes.Add(new BaseNode(name, value));
		}

		public void RemoveNodes()
		{
			nodes.Clear();
		}
	}
}
