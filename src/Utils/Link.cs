/*
 * A serialized link from one Node to another, guarded by a list of LinkCondition assets; the
 * condition array defaults to empty.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Utils
{
	public class Link : ScriptableObject
	{
		[SerializeField]
		private Node from;
		[SerializeField]
		private Node to;
		[SerializeField]
		private LinkCondition[] conditions = new LinkCondition[0];


		public Node From
		{
			get { return from; }
			set { from = value; }
		}

		public Node To
		{
			get { return to; }
			set { to = value; }
		}

		public IEnumerable<LinkCondition> Conditions
		{
			get { return conditions; }
		}
	}
}
