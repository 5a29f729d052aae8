// Stand-in for Ara Trails: the trail component holds whether it emits; nothing draws.
using UnityEngine;

namespace Ara
{
    public class AraTrail : MonoBehaviour
    {
        public bool emit = true;
    }
}
