using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
	/// <summary>
	/// Runs a StateCanvas: the current node's GameObjects (children of this object, by name) are
	/// active, and each frame the first link whose conditions all hold is followed.
	/// </summary>
	public class StateMachine : MonoBehaviour
	{
		[SerializeField] private StateCanvas canvas;

		private readonly EventDispatcher eventDispatcher = new EventDispatcher();
		private Node current;

		public Node GetNodeType
		{
			get { return this.current; }
		}

		protected void Awake()
		{
			foreach(Node node in this.canvas.Nodes)
			{
				if(node.EntryPoint)
				{
					this.Enter(node);
					break;
				}
			}
		}

		protected void Update()
		{
			foreach(Link link in this.current.Links)
			{
				bool valid = true;
				foreach(LinkCondition condition in link.Conditions)
				{
					valid &= condition.IsValid;
				}

				if(valid)
				{
					this.Leave(link.To);
					this.Enter(link.To);
					break;
				}
			}
		}

		private void Enter(Node node)
		{
			Debug.Log("[StateMachine] Entering " + node.name);
			this.current = node;

			// The dispatcher is handed on before activation, so it is there in Awake and Start.
			foreach(string objectName in node.GameObjects)
			{
				Transform child = this.transform.Find(objectName);
				if(child == null)
				{
					Debug.LogError("[StateMachine] No child named " + objectName, this);
					continue;
				}

				ICommunicantUtils.RegisterEventDispatcher(this.eventDispatcher, child.GetComponentsInChildren<MonoBehaviour>(true));
				child.gameObject.SetActive(true);
			}

			foreach(Link link in node.Links)
			{
				foreach(LinkCondition condition in link.Conditions)
				{
					condition.Create();
					ICommunicantUtils.RegisterEventDispatcher(this.eventDispatcher, condition);
				}
			}
		}

		/// <summary>
		/// Objects that the next node names too stay active.
		/// </summary>
		private void Leave(Node next)
		{
			foreach(Link link in this.current.Links)
			{
				foreach(LinkCondition condition in link.Conditions)
				{
					condition.Destroy();
				}
			}

			List<string> kept = new List<string>(next.GameObjects);
			foreach(string objectName in this.current.GameObjects)
			{
				Transform child = this.transform.Find(objectName);
				if(child != null && !kept.Contains(objectName))
				{
					child.gameObject.SetActive(false);
				}
			}
		}
	}
}
