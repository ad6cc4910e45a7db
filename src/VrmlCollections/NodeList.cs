/*
 * A plain list of VRML nodes that adds no behavior of its own.
 */
using System.Collections.Generic;
using Priteza.View3D.VRML.Library.Nodes;

namespace VrmlCollections
{
	internal class NodeList : List<Node>
	{
		public NodeList()
		{
		}
	}
}
