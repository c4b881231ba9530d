/*
 * One draggable jigsaw piece. While it is dragged, it locks when it comes within
 * maxDistanceFromTarget of its target. Once locked, it glides onto the target each frame. When it
 * is released unlocked and away from its start, it hops back along an arc while spinning. Locked
 * is just the draggable being disabled, which is also what Jigsaw reads to detect placement.
 */
using System.Collections;

using UnityEngine;

namespace Utils
{
	public class JigsawElement : SpawnableInventoryItem
	{
		[SerializeField] private Draggable draggable;
		[SerializeField] private Transform target;
		[SerializeField] private float maxDistanceFromTarget;
		[SerializeField] private string animationToPlay;
		[SerializeField] private string spineSlot;
		[SerializeField] private string spineAttachment;
		[SerializeField] private AudioManager manager;
		[SerializeField] private AudioAsset lockSound;

		/// <summary>
		/// Home pose that ResetBehaviour returns to; OnSpawned replaces the position with the spawn
		/// point.
		/// </summary>
		private Vector3 startPosition;
		private Vector3 startRotation;

		private bool hopping;
		[SerializeField] private float hopHeight = 10;


		/// <summary>
		/// Locking disables the draggable, so the piece can no longer be picked up.
		/// </summary>
		public bool Locked
		{
			get { return !draggable.enabled; }
			set { draggable.enabled = !value; }
		}

		/// <summary>
		/// Normalized speed of the draggable
		/// </summary>
		public float Speed
		{
			get { return draggable.Speed; }
		}

		public string AnimationToPlay
		{
			get { return animationToPlay; }
		}

		public string SpineSlot
		{
			get { return spineSlot; }
		}

		public string SpineAttachment
		{
			get { return spineAttachment; }
		}


		protected void Awake()
		{
			startRotation = transform.rotation.eulerAngles;
			startPosition = transform.position;

			// Allows only one drag on this piece at a time.
			draggable.CanDragMultiple = false;

			manager = Dependencies.Get<AudioManager>();
		}

		protected void Update()
		{
			if(!Locked && draggable.IsDragging)
			{
				// A piece grabbed while it hops back stops hopping, so the hop no longer moves it.
				if(hopping)
				{
					StopAllCoroutines();
					transform.rotation = Quaternion.Euler(startRotation);
					hopping = false;
				}
				DragBehaviour();
			}
			else if(Locked)
			{
				LockedBehaviour();
			}

			// Checked after the branch above, so a piece that locked during DragBehaviour this
			// frame skips the reset.
			if(!Locked && !draggable.IsDragging)
			{
				ResetBehaviour();
			}
		}

		protected void Reset()
		{
			draggable = GetComponent<Draggable>();
		}


		/// <summary>
		/// The hop back uses the spawn point instead of the position captured in Awake.
		/// </summary>
		public override void OnSpawned(Transform point)
		{
			startPosition = point.position;
		}


		protected virtual void DragBehaviour()
		{
			// Compares squared values: a maxDistanceFromTarget of 2 locks when the squared
			// distance is below 4.
			if(DistanceUtils.GetDistance2(transform.position, target.position) < maxDistanceFromTarget * maxDistanceFromTarget)
			{
				Locked = true;

				if(lockSound != null)
				{
					manager.Play(lockSound, false);
				}
			}
		}

		protected virtual void LockedBehaviour()
		{
			// Moves a fraction Speed of the remaining gap each frame, so it approaches the target
			// without overshooting when Speed is between 0 and 1.
			transform.position = Vector3.Lerp(transform.position, target.position, draggable.Speed);
		}

		protected virtual void ResetBehaviour()
		{
			// Ignores drift under 0.1 units (squared 0.01); the hopping flag keeps a second hop
			// from starting while one runs.
			if(DistanceUtils.GetDistance2(transform.position, startPosition) >=
				0.1f * 0.1f &&
				!hopping)
			{
				StartCoroutine(Hop(startPosition));
			}
		}

		/// <summary>
		/// timer grows by deltaTime, so the hop lasts about one second. The height follows
		/// sin(pi*t) times hopHeight, peaking at t = 0.5, and the piece spins once around z.
		/// </summary>
		private IEnumerator Hop(Vector3 destination)
		{
			hopping = true;

			Vector3 positionToHopFrom = transform.position;

			float timer = 0;
			while(timer < 1.0f)
			{
				float height = Mathf.Sin(Mathf.PI * timer) * hopHeight;
				transform.position = Vector3.Lerp(positionToHopFrom, destination, timer) + Vector3.up * height;
				transform.eulerAngles = Vector3.Lerp(startRotation, new Vector3(startRotation.x, startRotation.y, startRotation.z + 360), timer);

				timer += Time.deltaTime;
				yield return null;
			}

			// The loop ends with timer at or just past 1 without a final lerp, so the exact start
			// pose is written here.
			transform.position = startPosition;
			transform.rotation = Quaternion.Euler(startRotation);

			hopping = false;
		}
	}
}
