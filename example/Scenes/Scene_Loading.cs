/*
 * Builds the first scene. The EventSystem object carries the UI input module on InputManager's
 * actions asset, plus the InputManager with its PlayerInput, and is kept across scene loads; the
 * older game over and the end-of-day cursor look up a PlayerInput by type.
 * Scene_Loading_Days.Build runs before GalaxyManager is added, because GalaxyManager receives the
 * SteamAchievements found by type.
 */
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.UI;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The first scene: the objects that live through every scene (loading screen, sound, input, cursor, achievements and the Galaxy sign-in) and the splash logos.</summary>
    public static class Scene_Loading
    {
        public static void Build()
        {
            GameObject loading = Common.Canvas("LoadingScreen");
            Text("Text_Loading", loading, L("UI/loading"));
            Add<LoadingScreen>(loading);

            GameObject sound = Obj("SoundManager");
            Add<SoundManager>(sound, "efxSource", Add<AudioSource>(sound), "sfx", Sounds());

            GameObject input = Obj("EventSystem");
            Add<EventSystem>(input);
            InputSystemUIInputModule module = Add<InputSystemUIInputModule>(input);
            // The module reads the same actions asset as InputManager.controls, the one whose UI
            // Submit action the end-of-day Continue uses.
            module.actionsAsset = InputManager.controls.asset;
            Add<InputManager>(input, "uiInputModule", module, "playerInput", Add<PlayerInput>(input));
            Add<MakeDontDestroyOnLoad>(input);

            Add<CursorManager>("CursorManager", null);
            Add<AchievementHandler>("AchievementHandler", null);
            Scene_Loading_Days.Build();
            Add<MakeDontDestroyOnLoad>(Add<GalaxyManager>("GalaxyManager", null, "clientID", "local", "steamAchievements", Object.FindObjectOfType<SteamAchievements>()).gameObject);
            Older.Phrases(null);

            GameObject splash = Common.Canvas("SplashScreen");
            GameObject firstLogo = Obj("Logo_First", splash);
            Add<Image>(firstLogo);
            GameObject animatedLogo = Obj("Logo_Animated", splash);
            SkeletonGraphic logo = Add<SkeletonGraphic>(animatedLogo, "startingAnimation", "animation");
            // The fade overlay starts inactive; the first logo and the fade each get a
            // SimpleEntryAnimFade.
            GameObject fade = Obj("Fade", splash, false);
            Add<Image>(fade);
            Add<SplashScreen>(splash, "logo_Iceberg", firstLogo, "logoAnim_EldeLio", animatedLogo, "skeletongGraphic_EldeLio", logo,
                "icebergAnim", Add<SimpleEntryAnimFade>(firstLogo), "fadeAnim", Add<SimpleEntryAnimFade>(fade));
        }

        /// <summary>The sound effects asset: a clip of two seconds for each clip field, named after it.</summary>
        static SFX Sounds()
        {
            SFX sfx = Asset<SFX>("SFX");
            // Each public field of SFX typed AudioClip gets a clip named after the field, and each
            // AudioClip[] field a one-element array; fields of other types are left alone.
            // mainThemes is then set to two tracks of one clip each.
            foreach (FieldInfo f in typeof(SFX).GetFields())
            {
                if (f.FieldType == typeof(AudioClip)) f.SetValue(sfx, Clip(f.Name));
                else if (f.FieldType == typeof(AudioClip[])) f.SetValue(sfx, new[] { Clip(f.Name) });
            }
            sfx.mainThemes = new[] { new MusicTrackWithVariants { clips = new[] { Clip("mainTheme1") } }, new MusicTrackWithVariants { clips = new[] { Clip("mainTheme2") } } };
            return sfx;
        }

        static AudioClip Clip(string name)
        {
            // 88,200 samples of one channel at 44,100 Hz make two seconds; false means the clip is
            // not streamed.
            return AudioClip.Create(name, 88200, 1, 44100, false);
        }
    }
}
