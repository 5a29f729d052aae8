// Stand-in for Spine: the setup data of a skeleton (animations with durations and events, skins, bones), filled by the host.
using System.Collections.Generic;

namespace Spine
{
    public class SkeletonData
    {
        /// <summary>Duration given to an animation name the data does not list.</summary>
        public const float DefaultDuration = 1f;

        public readonly List<Animation> Animations = new List<Animation>();
        public readonly List<Skin> Skins = new List<Skin>();
        public readonly List<BoneData> Bones = new List<BoneData>();

        public Animation FindAnimation(string animationName) { return Animations.Find(a => a.Name == animationName); }
        public Skin FindSkin(string skinName) { return Skins.Find(s => s.Name == skinName); }
        public BoneData FindBone(string boneName) { return Bones.Find(b => b.Name == boneName); }
    }

    public class Animation
    {
        public readonly string Name;
        public float Duration;
        public readonly List<Event> Events = new List<Event>();

        public Animation(string name, float duration) { Name = name; Duration = duration; }

        /// <summary>Adds a keyed event at a time of the animation.</summary>
        public Animation AddEvent(string eventName, float time)
        {
            Events.Add(new Event(time, new EventData(eventName)));
            return this;
        }
    }

    public class Skin
    {
        public readonly string Name;
        public Skin(string name) { Name = name; }
        public override string ToString() { return Name; }
    }

    public class BoneData
    {
        public readonly string Name;
        public readonly BoneData Parent;
        public float X, Y, Rotation;

        public BoneData(string name, BoneData parent, float x, float y, float rotation = 0f)
        {
            Name = name; Parent = parent; X = x; Y = y; Rotation = rotation;
        }
    }

    public class EventData
    {
        public readonly string Name;
        public EventData(string name) { Name = name; }
    }

    public class Event
    {
        public readonly float Time;
        public readonly EventData Data;
        public Event(float time, EventData data) { Time = time; Data = data; }
    }
}
