using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>Parts that the older scenes share: the phrase source, fades, skeletons, sprites, plant models and plant slots.</summary>
    public static class Older
    {
        /// <summary>The scene's phrase source: loads the older phrases into NormeRio's LocalizationService when it wakes.</summary>
        public static void Phrases(GameObject parent)
        {
            Add<CSVTranslationHandler>("Phrases", parent, "translationData", GameData.Get<TranslationData>("OlderPhrases"));
        }

        public static SimpleEntryAnimFade Fade(GameObject go, float time = 0.3f)
        {
            if (go.GetComponent<Graphic>() == null) Add<Image>(go);
            return Add<SimpleEntryAnimFade>(go, "time", time);
        }

        /// <summary>A skeleton whose data asset holds the given animations (durations and keyed events).</summary>
        public static SkeletonGraphic Skeleton(GameObject go, params Spine.Animation[] animations)
        {
            SkeletonDataAsset data = ScriptableObject.CreateInstance<SkeletonDataAsset>();
            data.GetSkeletonData(false).Animations.AddRange(animations);
            return Add<SkeletonGraphic>(go, "skeletonDataAsset", data);
        }

        public static Sprite Sprite(string name, int width = 64, int height = 64)
        {
            Sprite sprite = UnityEngine.Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }

        public static Material Material(string name)
        {
            return new Material(Shader.Find("UI/Default")) { name = name };
        }

        /// <summary>The plants' models as the assets reference them: a small one for the shelf and a large one ("Large_Name"); elixirs slosh.</summary>
        public static void PlantModels()
        {
            foreach (PlantData plant in GameData.All<PlantData>())
            {
                string name = plant.name.Replace("Plant_", "");
                if (plant.small == null) Add<Image>(plant.small = Prefab("Small_" + name));
                if (plant.large != null) continue;
                plant.large = Prefab("Large_" + name);
                ((RectTransform)plant.large.transform).sizeDelta = new Vector2(300, 400);
                Add<Image>(plant.large);
                if (plant is ElixirData) Add<Liquid>("Liquid", plant.large);
            }
        }

        /// <summary>An area of the screen at a local position, with an image to take the pointer.</summary>
        public static RectTransform Area(string name, GameObject parent, float x, float y, float width, float height)
        {
            GameObject go = Obj(name, parent);
            RectTransform rt = (RectTransform)go.transform;
            rt.localPosition = new Vector3(x, y, 0);
            rt.sizeDelta = new Vector2(width, height);
            Add<Image>(go);
            return rt;
        }

        public static PlantSlot Slot(string name, GameObject parent, float x, float y, bool elixirs = false)
        {
            GameObject go = Obj(name, parent);
            go.transform.localPosition = new Vector3(x, y, 0);
            Add<Image>(go);
            return Add<PlantSlot>(go, "allowsElixirs", elixirs, "visuals_PlantSlot", Obj("PlantSlot", go), "visuals_ElixirSlot", Obj("ElixirSlot", go, false));
        }

        public static PlantLabel Label(string name, GameObject parent)
        {
            GameObject go = Obj(name, parent);
            return Add<PlantLabel>(go, "text_Label", Text("Text", go));
        }

        public static Button Button(string name, GameObject parent, string label, bool active = true)
        {
            GameObject go = SceneKit.Button(name, parent, label);
            go.SetActive(active);
            return go.GetComponent<Button>();
        }
    }
}
