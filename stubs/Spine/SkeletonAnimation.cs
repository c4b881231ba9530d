// Stands in for the Spine runtime's skeleton component: a MonoBehaviour holding a skeleton and
// its animation state, advancing the state every frame.
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
    private Spine.Skeleton skeleton = new Spine.Skeleton();

    public Spine.AnimationState state = new Spine.AnimationState();

    public Spine.Skeleton Skeleton { get { return skeleton; } }

    public virtual void Update()
    {
        state.Update(Time.deltaTime);
    }
}
