// Stand-in for UnityEngine: Application; the data path comes from GAME_DATA_PATH, Quit and OpenURL are recorded for the host.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>Set once the game asked to quit.</summary>
        public static bool QuitRequested { get; private set; }
        /// <summary>The last URL the game asked to open.</summary>
        public static string LastOpenedURL { get; private set; }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "plantshop");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit()
        {
            QuitRequested = true;
            PlayerPrefs.Save();
            Debug.Log("Application.Quit requested");
        }

        public static void OpenURL(string url)
        {
            LastOpenedURL = url;
            Debug.Log("Application.OpenURL: " + url);
        }

        internal static void Reset()
        {
            QuitRequested = false;
            LastOpenedURL = null;
        }
    }
}
