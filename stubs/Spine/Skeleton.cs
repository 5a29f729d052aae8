// Stand-in for Spine: a skeleton instance with its skin, bones (held local values, world positions computed) and flip scale.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
        public readonly SkeletonData Data;
        public readonly List<Bone> Bones = new List<Bone>();
        public Skin Skin;
        public float ScaleX = 1f, ScaleY = 1f;

        public Skeleton(SkeletonData data)
        {
            Data = data;
            foreach (BoneData b in data.Bones)
                Bones.Add(new Bone(b, this, b.Parent == null ? null : Bones.Find(p => p.Data == b.Parent)));
            UpdateWorldTransform();
        }

        /// <summary>Sets the skin by name; a name the data does not list is held as a skin of its own.</summary>
        public void SetSkin(string skinName) { SetSkin(Data.FindSkin(skinName) ?? new Skin(skinName)); }
        public void SetSkin(Skin newSkin) { Skin = newSkin; }

        public Bone FindBone(string boneName) { return Bones.Find(b => b.Data.Name == boneName); }

        public void SetBonesToSetupPose()
        {
            foreach (Bone b in Bones) b.SetToSetupPose();
        }

        /// <summary>Slots carry no attachments here, so there is nothing to put back.</summary>
        public void SetSlotsToSetupPose() { }

        public void UpdateWorldTransform()
        {
            foreach (Bone b in Bones) b.UpdateWorldTransform();
        }
    }

    public class Bone
    {
        public readonly BoneData Data;
        public readonly Skeleton Skeleton;
        public readonly Bone Parent;
        public float X, Y, Rotation;
        public float WorldX, WorldY, WorldRotation;

        public Bone(BoneData data, Skeleton skeleton, Bone parent)
        {
            Data = data; Skeleton = skeleton; Parent = parent;
            SetToSetupPose();
        }

        public void SetToSetupPose() { X = Data.X; Y = Data.Y; Rotation = Data.Rotation; }

        /// <summary>World (skeleton space) position from the parent's world transform, the local values and the skeleton's scale.</summary>
        public void UpdateWorldTransform()
        {
            float px = 0f, py = 0f, pr = 0f;
            if (Parent != null) { px = Parent.WorldX; py = Parent.WorldY; pr = Parent.WorldRotation; }
            double r = pr * Math.PI / 180.0;
            WorldX = px + (float)(Math.Cos(r) * X - Math.Sin(r) * Y) * Skeleton.ScaleX;
            WorldY = py + (float)(Math.Sin(r) * X + Math.Cos(r) * Y) * Skeleton.ScaleY;
            WorldRotation = pr + Rotation;
        }

        /// <summary>Sets the local position so that the world position becomes the given skeleton-space point.</summary>
        internal void SetWorldPosition(float x, float y)
        {
            float px = 0f, py = 0f, pr = 0f;
            if (Parent != null) { px = Parent.WorldX; py = Parent.WorldY; pr = Parent.WorldRotation; }
            double r = -pr * Math.PI / 180.0;
            float dx = (x - px) / Skeleton.ScaleX, dy = (y - py) / Skeleton.ScaleY;
            X = (float)(Math.Cos(r) * dx - Math.Sin(r) * dy);
            Y = (float)(Math.Sin(r) * dx + Math.Cos(r) * dy);
            UpdateWorldTransform();
        }
    }
}
