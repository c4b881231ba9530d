/*
 * Asset holding the serialized list of nodes that make up one graph of nodes and links.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Utils
{
	public class StateCanvas : ScriptableObject
	{
		[SerializeField] private List<Node> nodes;


		public IEnumerable<Node> Nodes
		{
			get { return nodes; }
		}
	}
}
