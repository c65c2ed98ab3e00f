// Stand-in for the Spine runtime (Spine, Spine.Unity): no skeleton is drawn. A skeleton's animations are
// named in its `animations` field as "name:seconds[:event@seconds,...]|..." (an animation not named there
// lasts one second and has no events); playing one advances with the frames and raises its events and
// its Complete callback, as the real runtime does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Spine
{
    public class EventData { public string Name { get; internal set; } }
    public class Event { public EventData Data { get; internal set; } }
    public class Animation { public string Name { get; internal set; } public float Duration { get; internal set; } }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
        public float TrackTime { get; set; }
        internal List<KeyValuePair<float, string>> events;
    }

    public class Bone { }

    public class Skeleton
    {
        /// <summary>
        /// Does nothing here; the real call resets bones and slots to the setup pose.
        /// </summary>
        public void SetToSetupPose() { }
        /// <summary>
        /// Always null here; the real FindBone returns the bone with that name, and null only when
        /// none has it.
        /// </summary>
        public Bone FindBone(string boneName) { return null; }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);
        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event;

        private readonly Dictionary<string, KeyValuePair<float, List<KeyValuePair<float, string>>>> animations = new Dictionary<string, KeyValuePair<float, List<KeyValuePair<float, string>>>>();
        private TrackEntry current;

        internal AnimationState(string list)
        {
            foreach (string a in (list ?? "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] p = a.Split(':');
                List<KeyValuePair<float, string>> events = p.Length > 2
                    ? p[2].Split(',').Select(e => e.Split('@')).Select(e => new KeyValuePair<float, string>(float.Parse(e[1], CultureInfo.InvariantCulture), e[0])).ToList()
                    : new List<KeyValuePair<float, string>>();
                animations[p[0]] = new KeyValuePair<float, List<KeyValuePair<float, string>>>(float.Parse(p[1], CultureInfo.InvariantCulture), events);
            }
        }

        /// <summary>
        /// trackIndex is ignored: one animation plays at a time and a new one replaces it. The real
        /// AnimationState keeps a separate entry for each track.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            animations.TryGetValue(animationName, out var data);
            current = new TrackEntry
            {
                Animation = new Animation { Name = animationName, Duration = data.Value == null ? 1 : data.Key },
                Loop = loop,
                events = data.Value ?? new List<KeyValuePair<float, string>>(),
            };
            return current;
        }

        public void ClearTracks() { current = null; }

        public void Update(float delta)
        {
            TrackEntry entry = current;
            if (entry == null || delta <= 0) return;
            float from = entry.TrackTime;
            entry.TrackTime += delta;
            foreach (var e in entry.events.Where(e => e.Key >= from && e.Key < entry.TrackTime))
                Event?.Invoke(entry, new Event { Data = new EventData { Name = e.Value } });
            if (entry.TrackTime < entry.Animation.Duration || current != entry) return;
            if (entry.Loop) entry.TrackTime -= entry.Animation.Duration;
            else current = null;
            Complete?.Invoke(entry);
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic
    {
        public string animations;
        public float timeScale = 1;
        public string startingAnimation;
        public bool startingLoop;
        public Skeleton Skeleton { get; private set; }
        public AnimationState AnimationState { get; private set; }

        protected void Awake() { Initialize(false); }

        public void Initialize(bool overwrite)
        {
            if (Skeleton != null && !overwrite) return;
            Skeleton = new Skeleton();
            AnimationState = new AnimationState(animations);
        }

        public void Update(float deltaTime) { AnimationState?.Update(deltaTime * timeScale); }

        private void Update() { Update(Time.deltaTime); }
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public string animations;
        public float timeScale = 1;
        public bool loop;
        public AnimationState AnimationState { get; private set; }

        private void Awake() { AnimationState = new AnimationState(animations); }

        private void Update() { AnimationState.Update(Time.deltaTime * timeScale); }
    }

    public static class SkeletonExtensions
    {
        /// <summary>
        /// Always zero here; the real extension returns the bone's local position.
        /// </summary>
        public static Vector2 GetLocalPosition(this Bone bone) { return Vector2.zero; }
    }
}
