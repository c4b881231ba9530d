/*
 * ScriptableObject grouping several AudioAssets, exposed as a read-only enumeration of its
 * serialized array.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
    public class AudioAssetGroup : ScriptableObject
    {
        [SerializeField] private AudioAsset[] audioAssets;

        public IEnumerable<AudioAsset> AudioAssets { get { return this.audioAssets; } }
    }
}
