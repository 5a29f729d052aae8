// Stand-in for UnityEngine: SystemInfo; there is no GPU, so GPU features are reported absent.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static bool supportsComputeShaders { get { return false; } }
        public static bool supportsGraphicsFence { get { return false; } }
    }
}
