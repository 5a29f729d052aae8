// Stand-in for UnityEngine: RectOffset, the padding of UI layout groups.
namespace UnityEngine
{
    public class RectOffset
    {
        public int left;
        public int right;
        public int top;
        public int bottom;
    }
}
