// Stands in for the Spine runtime's skeleton component: a MonoBehaviour holding a skeleton and
// its animation state, advancing the state every frame. The skeleton is built from a skeleton
// data asset, a serialized reference that Instantiate's copies share, so a copy has the slots and
// attachments that the original declares, each hidden as AddSlot's setup leaves it.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Stands in for the runtime's skeleton data asset: each declared slot's attachments.</summary>
public class SkeletonDataAsset : ScriptableObject
{
    internal readonly Dictionary<string, Dictionary<string, Spine.Attachment>> slots = new Dictionary<string, Dictionary<string, Spine.Attachment>>();
}

public class SkeletonAnimation : MonoBehaviour
{
    public SkeletonDataAsset skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();

    private Spine.Skeleton skeleton;

    public Spine.AnimationState state = new Spine.AnimationState();

    public Spine.Skeleton Skeleton { get { return skeleton ?? (skeleton = new Spine.Skeleton(skeletonDataAsset.slots)); } }

    public virtual void Update()
    {
        state.Update(Time.deltaTime);
    }
}
