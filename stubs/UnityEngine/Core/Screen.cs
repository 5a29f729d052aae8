// Stand-in for UnityEngine: Screen, a 1920x1080 display whose size and mode the host or game may change; the mode is kept in PlayerPrefs across runs, as the player does.
namespace UnityEngine
{
    public enum FullScreenMode { ExclusiveFullScreen = 0, FullScreenWindow = 1, MaximizedWindow = 2, Windowed = 3 }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static FullScreenMode fullScreenMode
        {
            get { return (FullScreenMode)PlayerPrefs.GetInt("Screenmanager Fullscreen mode", (int)FullScreenMode.FullScreenWindow); }
            set
            {
                PlayerPrefs.SetInt("Screenmanager Fullscreen mode", (int)value);
                PlayerPrefs.Save();
            }
        }
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
    }
}
