// Stand-in for Spine.Unity: SkeletonDataAsset, the asset holding a skeleton's data (animations, skins, bones) that the host fills.
using Spine;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        private SkeletonData data;

        public SkeletonData GetSkeletonData(bool quiet)
        {
            if (data == null) data = new SkeletonData();
            return data;
        }
    }
}
