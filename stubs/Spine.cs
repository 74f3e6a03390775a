// Stand-in for the Spine runtime (skeletal animation plug-in): SkeletonAnimation keeps its animation and skin,
// and its AnimationState fires the animation's events (e.g. "end") as the start declares them (Host.SpineEvent).
using UnityEngine;

namespace Spine
{
    public class EventData { public string name; public EventData(string name) { this.name = name; } }
    public class Event
    {
        public EventData Data { get; private set; }
        public Event(EventData data) { Data = data; }
        public override string ToString() { return Data.name; }
    }
    public class AnimationState
    {
        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
        public event EventDelegate Event;
        internal string current;
        public override string ToString() { return current ?? "<none>"; }
        internal void Fire(string name) { if (Event != null) Event(this, 0, new Event(new EventData(name))); }
    }
    public class Skeleton
    {
        public string skinName;
        public void SetSkin(string name) { skinName = name; }
    }
}

public delegate void UpdateBonesDelegate(SkeletonAnimation animation);

public class SkeletonAnimation : MonoBehaviour
{
    public Spine.AnimationState state = new Spine.AnimationState();
    public Spine.Skeleton skeleton = new Spine.Skeleton();
    public string initialSkinName, _animationName;
    public bool loop;
    public float timeScale = 1;
    internal int play;
    /// <summary>Setting another animation plays it; Reset plays the current one again on a new state.</summary>
    public string AnimationName
    {
        get { return _animationName; }
        set { if (value == _animationName) return; _animationName = value; Play(); }
    }
    public Spine.Skeleton Skeleton { get { return skeleton; } }
    void Awake() { if (!string.IsNullOrEmpty(_animationName)) Reset(); }
    public void Reset() { state = new Spine.AnimationState(); skeleton.SetSkin(initialSkinName); Play(); }
    void Play() { state.current = _animationName; UnityEngine.Host.FireSpine(this, _animationName, ++play); }
}

public class SkeletonUtilityBone : MonoBehaviour { public string boneName; }
