// Stand-in for Spine.Unity: SkeletonGraphic, the UI skeleton component; its Update advances the AnimationState by Time.deltaTime each frame. Nothing draws.
using System;
using Spine;
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string startingAnimation;
        public bool startingLoop;
        public float timeScale = 1f;

        [NonSerialized] private Skeleton skeleton;
        [NonSerialized] private Spine.AnimationState state;
        [NonSerialized] private SkeletonDataAsset builtFrom;

        public Skeleton Skeleton { get { EnsureBuilt(); return skeleton; } }
        public Spine.AnimationState AnimationState { get { EnsureBuilt(); return state; } }

        /// <summary>Built on first use, and again when the scene gives it another data asset.</summary>
        private void EnsureBuilt()
        {
            if (skeleton == null || builtFrom != skeletonDataAsset) Initialize(true);
        }

        /// <summary>Builds the skeleton and its animation state from the data asset (once, unless overwrite) and plays the starting animation.</summary>
        public void Initialize(bool overwrite)
        {
            if (skeleton != null && !overwrite) return;
            builtFrom = skeletonDataAsset;
            SkeletonData data = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(false) : new SkeletonData();
            skeleton = new Skeleton(data);
            state = new Spine.AnimationState(data);
            if (!string.IsNullOrEmpty(startingAnimation)) state.SetAnimation(0, startingAnimation, startingLoop);
        }

        public virtual void Update()
        {
            AnimationState.Update(Time.deltaTime * timeScale);
            state.Apply(skeleton);
            skeleton.UpdateWorldTransform();
        }
    }
}
