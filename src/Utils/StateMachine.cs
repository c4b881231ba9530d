using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
	/// <summary>
	/// Runs a StateCanvas: entering a node instantiates its GameObjects (weak references to
	/// resources, by name) under this object, and each frame the first link whose conditions all
	/// hold is followed.
	/// </summary>
	public class StateMachine : MonoBehaviour
	{
		[SerializeField] private StateCanvas canvas;

		private readonly EventDispatcher eventDispatcher = new EventDispatcher();
		private readonly Dictionary<string, GameObject> instances = new Dictionary<string, GameObject>();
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

			// Resources are kept inactive, so the dispatcher is handed on before an instance wakes
			// and is there in Awake and Start.
			foreach(string objectName in node.GameObjects)
			{
				if(this.instances.ContainsKey(objectName))
				{
					continue;
				}

				GameObject resource = Resources.Load<GameObject>(objectName);
				if(resource == null)
				{
					Debug.LogError("[StateMachine] No resource named " + objectName, this);
					continue;
				}

				GameObject instance = Instantiate(resource, this.transform);
				this.instances.Add(objectName, instance);
				ICommunicantUtils.RegisterEventDispatcher(this.eventDispatcher, instance.GetComponentsInChildren<MonoBehaviour>(true));
				instance.SetActive(true);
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
		/// Instances that the next node names too stay as they are; the others are destroyed.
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
				GameObject instance;
				if(!kept.Contains(objectName) && this.instances.TryGetValue(objectName, out instance))
				{
					Destroy(instance);
					this.instances.Remove(objectName);
				}
			}
		}
	}
}
