// Stand-in for UnityEngine: renderers hold their material and sorting; nothing draws.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private Material shared;
        [System.NonSerialized] private bool ownsMaterial;

        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }

        public Material material
        {
            get
            {
                if (!ownsMaterial && shared != null)
                {
                    shared = new Material(shared) { name = shared.name + " (Instance)" };
                    ownsMaterial = true;
                }
                return shared;
            }
            set { shared = value; ownsMaterial = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        [SerializeField] private Gradient gradient = new Gradient();

        public Gradient colorGradient
        {
            get { Gradient g = new Gradient(); g.SetKeys(gradient.colorKeys, gradient.alphaKeys); return g; }
            set => gradient.SetKeys(value.colorKeys, value.alphaKeys);
        }
    }
}
