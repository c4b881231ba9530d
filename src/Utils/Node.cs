/*
 * Serialized graph node with an editor position, a name, an entry-point flag and weak references
 * to GameObjects. It keeps its outgoing links in a list. AddLink creates the list when needed and
 * rejects a link already present, returning false. RemoveLink does not create the list and reports
 * whether the link was removed.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Utils
{
	public class Node : ScriptableObject
	{
		[SerializeField] private List<Link> links;
		[SerializeField] private Vector2 position;
		/// <summary>
		/// Stored as strings tagged with WeakResource instead of direct object references.
		/// </summary>
		[WeakResource(typeof(GameObject))]
		[SerializeField] private string[] gameObjects;
		[SerializeField] private bool entryPoint;
		[SerializeField] private string nodeName = "New Node";


		public IEnumerable<Link> Links
		{
			get { return links; }
		}

		public Vector2 Position
		{
			set { position = value; }
			get { return position; }
		}

		public IEnumerable<string> GameObjects
		{
			get { return gameObjects; }
		}

		public string Name
		{
			get { return nodeName; }
		}

		public bool EntryPoint
		{
			get { return entryPoint; }
		}


		public bool AddLink(Link link)
		{
			if(links == null)
			{
				links = new List<Link>();
			}

			if(links.Contains(link))
			{
				return false;
			}
			else
			{
				links.Add(link);
				return true;
			}
		}

		public bool RemoveLink(Link link)
		{
			if(links.Contains(link))
			{
				return links.Remove(link);
			}

			return false;
		}
	}
}
