/*
 * A single process-wide table that maps names to nodes. AddNode replaces any earlier node with the
 * same name instead of throwing.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using Priteza.View3D.VRML.Library.Nodes;

namespace VrmlParsing
{
	internal class NodeTable : Hashtable
	{
		public static NodeTable Instance = new NodeTable();

		private NodeTable()
		{
		}

		public void AddNode(string name, Node node)
		{
			if (this.ContainsNode(name))
			{
				base.Remove(name);
			}
			base.Add(name, node);
		}

		public bool ContainsNode(string name)
		{
			return base.ContainsKey(name);
		}

		[IndexerName("NodeItem")]
		public Node this[string name]
		{
			get
			{
				// Returns null when the name is unknown or its value is not a Node.
				return base[name] as Node;
			}
		}
	}
}
