/*
 * Sets up the stone envelope. It fills the shared envelope styles and the envelope asset with
 * generated sprites and prefabs, and places a pickup button for it on the desk. It also adds the
 * letter popup and the renderer that draws letters into a texture. The assets are changed first,
 * so the prefab and the ItemGetButton below see a complete envelope. OpenAnim and Template build
 * the parts that the envelope and the texture creator hold.
 */
using UnityEngine;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>An envelope to pick up on the older desk, the popup that opens it, its opening animation and the renderer of its letter.</summary>
    public static class MainEnvelope
    {
        public static void Build(GameObject root, Desk desk)
        {
            EnvelopeStyles styles = GameData.Get<EnvelopeStyles>("OlderEnvelopeStyles");
            // Every style in the asset gets the same four sprite names. Each Older.Sprite call
            // makes a fresh 64 by 64 texture, so no two styles share a sprite object.
            foreach (EnvelopeStyle style in styles.envelopes)
            {
                style.back = Older.Sprite("Envelope_Back");
                style.middle = Older.Sprite("Envelope_Middle");
                style.top1 = Older.Sprite("Envelope_Top1");
                style.top2 = Older.Sprite("Envelope_Top2");
            }
            EnvelopeData envelope = GameData.Get<EnvelopeData>("Envelope_Stone");
            // The paper sprite is replaced on every run, at 512 by 512, the same size as the
            // render texture below. The item prefabs after it are created only when the asset has
            // none.
            envelope.letter.paper = Older.Sprite("Paper", 512, 512);
            if (envelope.letter.itemPrefab == null) envelope.letter.itemPrefab = MainDesk.DeskItemPrefab("DeskItem_LetterStone", DeskItemType.Letter);
            if (envelope.itemPrefab == null)
            {
                GameObject go = MainDesk.DeskItemPrefab("DeskItem_Envelope", DeskItemType.Misc);
                // The envelope prefab holds the OpenAnim prefab and the same styles asset that
                // OpenAnim receives.
                Add<Envelope>(go, "envelopeAnimPrefab", OpenAnim(styles), "image_Middle", Add<Image>("Middle", go), "image_Top", Add<Image>("Top", go), "envelopeStyleData", styles);
                envelope.itemPrefab = go;
            }
            // The pickup is a button with an empty label in the desk's first item area, 500 units
            // right of that area's centre.
            GameObject pickup = Older.Button("ItemGet_Envelope_Stone", desk.itemAreas[0].gameObject, "").gameObject;
            pickup.transform.localPosition = new Vector3(500, 0, 0);
            Add<ItemGetButton>(pickup, "item", envelope, "desk", desk);

            GameObject popup = Obj("LetterOpenPopup", root, false);
            // The popup starts inactive and is written into the desk's letterOpenPopup field.
            Set(desk, "letterOpenPopup", Add<LetterOpenPopup>(popup, "button_Open", Older.Button("Button_LetterOpen", popup, "Open")));

            GameObject creator = Obj("LetterTextureCreator", root);
            // The RenderTexture is 512 by 512 with a 24-bit depth buffer. Both letter templates
            // and the camera are children of the creator.
            Add<LetterTextureCreator>(creator, "renderTexture", new RenderTexture(512, 512, 24), "cam", Add<Camera>("LetterCamera", creator),
                "letterTemplate", Template("LetterTemplate", creator), "letterTemplate_BryersClue", Template("LetterTemplate_Clue", creator));
        }

        /// <summary>The envelope and letter models that animate the opening.</summary>
        static GameObject OpenAnim(EnvelopeStyles styles)
        {
            GameObject go = Prefab("LetterOpenAnim");
            GameObject envelope = Obj("Envelope", go), letter = Obj("Letter", go);
            Add<LetterOpenAnim>(go, "envelopeAnim", Add<Animator>(envelope), "letterAnim", Add<Animator>(letter), "envelopeStyleData", styles,
                "paperRenderer", Scene_Main_Visits.Model<SkinnedMeshRenderer>("Paper", letter), "paperBackRenderer", Scene_Main_Visits.Model<SkinnedMeshRenderer>("PaperBack", letter),
                "envelopeRenderer_Back", Scene_Main_Visits.Model<MeshRenderer>("Back", envelope), "envelopeRenderer_Middle", Scene_Main_Visits.Model<MeshRenderer>("Middle", envelope),
                "envelopeRenderer_Top1", Scene_Main_Visits.Model<SkinnedMeshRenderer>("Top1", envelope), "envelopeRenderer_Top2", Scene_Main_Visits.Model<SkinnedMeshRenderer>("Top2", envelope));
            return go;
        }

        static LetterTemplate Template(string name, GameObject parent)
        {
            GameObject go = Obj(name, parent);
            // The paper Image sits on the template object itself, while the text and the sketch
            // are children of it.
            return Add<LetterTemplate>(go, "image_Paper", Add<Image>(go), "text_Letter", Text("Text", go), "image_Sketch", Add<Image>("Sketch", go));
        }
    }
}
