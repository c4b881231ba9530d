// Stands in for the Spine runtime's animation state: one animation per track, with Start, End and
// Complete events. There is no animation data, so every animation lasts exactly one second.
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        public Animation(string name) { Name = name; }

        public string Name { get; private set; }

        public override string ToString() { return Name; }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
        public int TrackIndex { get; internal set; }
        public float TrackTime { get; internal set; }
        internal int completions;

        public override string ToString() { return Animation == null ? "<none>" : Animation.Name; }
    }

    public class AnimationState
    {
        public const float AnimationDuration = 1f;

        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        public event TrackEntryDelegate Start;
        public event TrackEntryDelegate End;
        public event TrackEntryDelegate Complete;

        private readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        /// <summary>
        /// Replaces the track's animation: End fires for the old entry, then Start for the new one.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            ClearTrack(trackIndex);
            TrackEntry entry = new TrackEntry { Animation = new Animation(animationName), Loop = loop, TrackIndex = trackIndex };
            tracks[trackIndex] = entry;
            if (Start != null) Start(entry);
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            return tracks.TryGetValue(trackIndex, out entry) ? entry : null;
        }

        public void ClearTrack(int trackIndex)
        {
            TrackEntry old = GetCurrent(trackIndex);
            if (old == null) return;
            tracks.Remove(trackIndex);
            if (End != null) End(old);
        }

        /// <summary>
        /// Advances every track; Complete fires for each whole second passed (only the first one
        /// for a non-looping entry; a tiny tolerance absorbs float drift from summed frame times).
        /// Handlers may replace the animation while this runs.
        /// </summary>
        public void Update(float delta)
        {
            foreach (TrackEntry entry in new List<TrackEntry>(tracks.Values))
            {
                if (GetCurrent(entry.TrackIndex) != entry) continue;
                entry.TrackTime += delta;
                while (GetCurrent(entry.TrackIndex) == entry && (entry.Loop || entry.completions == 0)
                       && entry.TrackTime + 1e-4f >= (entry.completions + 1) * AnimationDuration)
                {
                    entry.completions++;
                    if (Complete != null) Complete(entry);
                }
            }
        }
    }
}
