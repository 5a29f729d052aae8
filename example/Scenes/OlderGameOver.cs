/*
 * Assembles the older game-over canvas in code. The key puzzle and the disc puzzle are built as
 * inactive children. A GameOver component then receives both puzzles, the fade, the end and tip
 * texts and the shared PlayerInput. The root stays inactive while its components are added and
 * wired, and activating it is the last step.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>
    /// The older game over ("GameOver"): the lock with its ring of keys, a ring puzzle for every other failure, then a tip and
    /// Continue back to the shop. Built inactive and woken at the end.
    /// </summary>
    public static class OlderGameOver
    {
        /// <summary>
        /// Length of both sprite arrays: the loop loads Lock_0 to Lock_19 and KeyEnd_0 to
        /// KeyEnd_19.
        /// </summary>
        const int Ends = 20;

        public static void Build()
        {
            GameObject root = Common.Canvas("GameOver");
            root.SetActive(false);
            Older.Phrases(root);
            // Looks up a PlayerInput already in the scene by type; FindObjectOfType gives null if
            // there is none, and that null goes to both KeyPuzzle and GameOver.
            PlayerInput input = Object.FindObjectOfType<PlayerInput>();

            Sprite[] locks = new Sprite[Ends];
            Sprite[] ends = new Sprite[Ends];
            for (int i = 0; i < Ends; i++)
            {
                locks[i] = Older.Sprite("Lock_" + i);
                ends[i] = Older.Sprite("KeyEnd_" + i);
            }
            GameObject key = Prefab("PuzzleKey");
            GameObject keyEnd = Obj("KeyEnd", key);
            Add<PuzzleKey>(key, "image_Key", Add<Image>(key), "image_KeyEnd", Add<Image>(keyEnd));
            GameObject keys = Obj("KeyPuzzle", root, false);
            // The chain and cog fields hold animation names, and the skeleton is built with
            // animations of those same names, so renaming one side means renaming the other. The
            // three chains last one second and the cogs two.
            KeyPuzzle keyPuzzle = Add<KeyPuzzle>(keys, "prefab_PuzzleKey", key, "image_Lock", Add<Image>("Image_Lock", keys), "keys", new[] { Older.Sprite("Key_Iron"), Older.Sprite("Key_Brass") },
                "keyEnds", ends, "locks", locks, "playerInput", input, "chain1_unlock", "chain1_unlock", "chain2_unlock", "chain2_unlock", "chain3_unlock", "chain3_unlock", "cogAnim", "cogs",
                "skeletonGraphic_Cogs", Older.Skeleton(Obj("Cogs", keys), new Spine.Animation("chain1_unlock", 1f), new Spine.Animation("chain2_unlock", 1f),
                    new Spine.Animation("chain3_unlock", 1f), new Spine.Animation("cogs", 2f)));

            GameObject discs = Obj("DiscPuzzle", root, false);
            GameObject[] rings = { Obj("Disc_1", discs), Obj("Disc_2", discs) };
            DiscPuzzle discPuzzle = Add<DiscPuzzle>(discs, "discs", new[] { rings[0].transform, rings[1].transform },
                "discButtons", new[] { Older.Button("Button_Disc_1", rings[0], ""), Older.Button("Button_Disc_2", rings[1], "") });

            GameObject tip = Obj("Tip", root);
            GameObject fade = Obj("Fade", root, false);
            GameOver gameOver = Add<GameOver>(root, "discPuzzles", new[] { discPuzzle }, "keyPuzzle", keyPuzzle, "fadeAnim", Older.Fade(fade, 1f),
                "endText", Text("Text_End", root, "You found your way back.").gameObject, "tipTextObj", tip, "tipText", Text("Text_Tip", tip), "playerInput", input);
            Set(gameOver.btnContinue, "button_Standalone", Older.Button("Button_Continue", root, "Continue"));
            // Unity runs Awake and OnEnable only on active objects, so switching the root on now
            // lets its active components wake with their fields already set; the puzzles and the
            // fade stay inactive.
            root.SetActive(true);
        }
    }
}
