/*
 * Gives letters and envelopes their visuals. Every LetterItemData shares one letter visual and
 * gets its own 970×1200 paper picture. Every EnvelopeItemData shares one envelope visual, and
 * every EnvelopeStyleData gets four new pictures. The letter visual is a Letter with separate
 * title, text, caption and image block prefabs, a paper image, an on-shelf RawImage and a
 * PageTextureCreator with its own camera. The envelope visual pairs the flat closed images with
 * envelope and letter models, each driven by its own AnimancerComponent.
 */
using Animancer;
using UnityEngine;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>
    /// Envelopes and letters: an envelope item opens when clicked, its letter slides out and takes its place as a letter item,
    /// drawn from the letter's content blocks onto its paper.
    /// </summary>
    public static class Scene_Main_Letters
    {
        public static void Build(Item wrapper)
        {
            GameObject letter = LetterVisual();
            foreach (LetterItemData data in GameData.All<LetterItemData>())
            {
                // All letters point at the same prefab object. Only the paper picture differs per
                // letter.
                data.prefab = letter;
                // A new picture is made on each pass, so no two letters share paper.
                data.paper = Scene_Main_Visits.Picture(970, 1200);
            }
            GameObject envelope = EnvelopeVisual(wrapper);
            foreach (EnvelopeItemData data in GameData.All<EnvelopeItemData>())
                data.prefab = envelope;
            foreach (EnvelopeStyleData style in GameData.All<EnvelopeStyleData>())
            {
                // The top pieces are 400×200, and the middle and back are 400×250.
                style.sprite_Top = Scene_Main_Visits.Picture(400, 200);
                style.sprite_TopBack = Scene_Main_Visits.Picture(400, 200);
                style.sprite_Middle = Scene_Main_Visits.Picture(400, 250);
                style.sprite_Back = Scene_Main_Visits.Picture(400, 250);
            }
        }

        /// <summary>A letter: the paper with its title, text, caption and image blocks, photographed for the shelf picture.</summary>
        static GameObject LetterVisual()
        {
            GameObject go = Prefab("LetterVisual");
            GameObject paper = Obj("Paper", go);
            // The paper is the letter visual's default object, and it also carries the paper
            // image.
            Add<ItemVisualsUpdater>(go, "defaultObject", paper);
            GameObject creator = Obj("TextureCreator", go);
            // Each Block call makes a separate prefab with its own Text child. The title, text and
            // caption prefabs differ only in name.
            Add<Letter>(go, "titlePrefab", Block("LetterTitle"), "textPrefab", Block("LetterText"), "imageCaptionPrefab", Block("LetterCaption"),
                "imagePrefab", ImageBlock(), "image_Paper", Add<Image>(paper),
                "container", Obj("Content", paper).transform, "image_OnShelf", Add<RawImage>("Image_OnShelf", go),
                "textureCreator", Add<PageTextureCreator>(creator, "cam", Add<Camera>("Camera", creator)));
            return go;
        }

        static ImageLayout ImageBlock()
        {
            GameObject go = Prefab("LetterImage");
            // The ImageLayout and its Image sit on the same object.
            return Add<ImageLayout>(go, "image", Add<Image>(go));
        }

        static TextLayout Block(string name)
        {
            GameObject go = Prefab(name);
            return Add<TextLayout>(go, "text", Text("Text", go));
        }

        /// <summary>An envelope: the closed flat images, and the envelope and letter models that animate when it opens.</summary>
        static GameObject EnvelopeVisual(Item wrapper)
        {
            GameObject go = Prefab("EnvelopeVisual");
            GameObject closed = Obj("Closed", go);
            Add<ItemVisualsUpdater>(go, "defaultObject", closed);
            // The envelope and the letter are separate models so that each has its own
            // AnimancerComponent and clip.
            GameObject model = Obj("EnvelopeModel", go), letter = Obj("LetterModel", go);
            GameObject slide = Obj("LetterSlide", letter);
            // Both open clips are made with 0.6. The letter slide fade uses 0, 1 and 0.4, and the
            // envelope model fade uses 1, 0 and 0.8. itemWrapperPrefab is the same wrapper the
            // other builders place items with.
            Add<EnvelopeOpenAnimator>(go, "image_ClosedTop", Add<Image>("Top", closed), "image_ClosedMiddle", Add<Image>("Middle", closed),
                "renderer_Top", Scene_Main_Visits.Model<SkinnedMeshRenderer>("Top", model), "renderer_TopBack", Scene_Main_Visits.Model<SkinnedMeshRenderer>("TopBack", model),
                "renderer_Middle", Scene_Main_Visits.Model<MeshRenderer>("Middle", model), "renderer_Back", Scene_Main_Visits.Model<MeshRenderer>("Back", model), "itemWrapperPrefab", wrapper,
                "closedState", closed, "envelopeAnimator", Add<AnimancerComponent>(model), "clip_OpenEnvelope", Scene_Main_Visits.Clip("envelopeOpen", 0.6f),
                "letterAnimator", Add<AnimancerComponent>(letter), "clip_OpenLetter", Scene_Main_Visits.Clip("letterOpen", 0.6f),
                "paperRenderer", Scene_Main_Visits.Model<SkinnedMeshRenderer>("Paper", letter), "paperBackRenderer", Scene_Main_Visits.Model<SkinnedMeshRenderer>("PaperBack", letter),
                "letterMoveAnim", Common.Fade(slide, 0f, 1f, 0.4f), "simpleAnims", new SimpleAnimation[] { Common.Fade(model, 1f, 0f, 0.8f) });
            return go;
        }
    }
}
