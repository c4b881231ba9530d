/*
 * Empty PropertyAttribute used to tag string fields that hold animation keys.
 */
using UnityEngine;

namespace Utils
{
    public class AnimationKeyAttribute : PropertyAttribute {}
}
