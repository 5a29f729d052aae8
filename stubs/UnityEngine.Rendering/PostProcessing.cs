// Stand-in for Unity's Post Processing Stack (UnityEngine.Rendering.PostProcessing): the volume's blend weight.
namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessVolume : MonoBehaviour
    {
        public float weight = 1f;
    }
}
