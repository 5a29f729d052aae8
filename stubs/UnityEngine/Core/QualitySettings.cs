// Stand-in for UnityEngine: QualitySettings, holding the chosen quality level; nothing renders.
namespace UnityEngine
{
    public static class QualitySettings
    {
        private static int level;

        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
    }
}
