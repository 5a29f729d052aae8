using UnityEngine;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>Parts that several scenes hold: the screen transition and fades.</summary>
    public static class Common
    {
        /// <summary>A fade of the object's CanvasGroup: AnimateIn goes to alpha `to`, AnimateOut back to `from`.</summary>
        public static SimpleAnimationFade Fade(GameObject go, float from, float to, float time = 1f)
        {
            Add<CanvasGroup>(go);
            return Add<SimpleAnimationFade>(go, "startAlpha", from, "endAlpha", to, "timeIn", time, "timeOut", time);
        }

        public static AnimationGroup Group(GameObject go, params AnimatableObject[] anims)
        {
            return Add<AnimationGroup>(go, "anims", anims);
        }

        /// <summary>The black overlay that fades out when the scene starts and back in before the next one.</summary>
        public static ScreenTransition Transition(GameObject canvas)
        {
            GameObject go = Obj("ScreenTransition", canvas);
            Add<Image>(go);
            AnimationGroup group = Group(go, Fade(go, 1f, 0f));
            return Add<ScreenTransition>(go, "anims", group, "animsOut", group);
        }

        /// <summary>The Continue button shown for mouse and keyboard (DynamicUIButton), and a fade group for it.</summary>
        public static DynamicUIButton Continue(GameObject canvas, out AnimationGroup anims)
        {
            GameObject cont = Obj("Continue", canvas);
            GameObject button = Button("Button_Continue", cont, L("UI/continue"));
            anims = Group(cont, Fade(button, 0f, 1f));
            ItemWithControlScheme<Button> mouse = new ItemWithControlScheme<Button> { item = button.GetComponent<Button>(), controlScheme = SystemSpecificControlScheme.MouseAndKeyboard };
            return Add<DynamicUIButton>(cont, "items", new[] { mouse });
        }

        /// <summary>Where narration lines appear: NarrationHandler and its line prefab.</summary>
        public static NarrationHandler Narration(GameObject canvas)
        {
            GameObject line = Prefab("Narration");
            GameObject box = Obj("Container", line);
            Add<Narration>(line, "container", box, "text_Narration", Text("Text_Narration", box));
            return Add<NarrationHandler>("NarrationHandler", canvas, "container", Obj("Narrations", canvas).transform, "narrationPrefab", line);
        }

        public static GameObject Canvas(string name)
        {
            GameObject go = Obj(name);
            Add<Canvas>(go);
            Add<GraphicRaycaster>(go);
            RectTransform rt = (RectTransform)go.transform;
            rt.sizeDelta = new Vector2(Screen.width, Screen.height);
            rt.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            return go;
        }
    }
}
